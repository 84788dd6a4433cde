/*
 * Guide step that shows the assistant dialogue through Step_ShowAssistantNHand, places the guide
 * hand on a scene object using the home stage camera, and then waits for desEventId. When the
 * event comes, the hand is hidden, the assistant is closed and the step ends; Exit also
 * unregisters the listener. The listener is registered even when the object or the camera is
 * missing, so the step can still end on the event.
 */
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 显示小助手对话和指向主场景里 3D 物体(_name)的引导手；desEventId 发出时
    /// (如点击建筑 eClick3DBuilding)手和对话消失，步骤结束
    /// </summary>
    public class Step_ShowAssistantN3DHand : Step
    {
        public int sessionId;
        public bool mClickToDeactive;
        public bool show_mode;
        public bool big_prefab = true;
        public bool right = true;
        public EEventID desEventId = EEventID.eClick3DBuilding;
        /// <summary>
        /// The frame the player sees while the hand shows.
        /// </summary>
        public GUIFrameID _frame;
        /// <summary>
        /// Scene path of the object; under _name_go_stage when that is set.
        /// </summary>
        public string _name = string.Empty;
        public string _name_go_stage = string.Empty;

        public override void Enter()
        {
            base.Enter();
            Step_ShowAssistantNHand.ShowAssistant(sessionId, show_mode, big_prefab, mClickToDeactive);
            GameObject go = null;
            // With _name_go_stage empty, _name is a GameObject.Find path, which finds only active
            // objects. Otherwise _name is searched under the stage object with Transform.Find,
            // which also reaches inactive children.
            if (string.IsNullOrEmpty(_name_go_stage))
            {
                go = GameObject.Find(_name);
            }
            else
            {
                GameObject stageGo = GameObject.Find(_name_go_stage);
                Transform t = (null != stageGo) ? stageGo.transform.Find(_name) : null;
                go = (null != t) ? t.gameObject : null;
            }
            Camera camera = StageHome.GetInstance().GetMainCamera();
            if (null != go && null != camera)
            {
                UICommonUtil.GuideHandPos(go, camera);
            }
            else
            {
                Logger.LogWarning("error! newbie 3D hand: not found " + _name_go_stage + "/" + _name);
            }
            IEventFactory.GetInstance().RegisterEvent((int)desEventId, OnEventCB);
        }
        public override void Exit()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)desEventId, OnEventCB);
            base.Exit();
        }
        /// <summary>
        /// Any event on desEventId ends the step; the event data is not inspected.
        /// </summary>
        void OnEventCB(EventDataBase data)
        {
            Step_ShowAssistantNHand.HideHand();
            UICommonUtil.CloseAssistant();
            Exit();
        }
    }
}
