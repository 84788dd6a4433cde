using UnityEngine;
using ZensaRix.Event;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 显示小助手对话(sessionId)和引导手(指向 _frameID 界面下的 hand_root)。
    /// frameEventId 的按钮被点击时手和对话消失，步骤结束；frameEventId 为 eNone 时手一直显示，
    /// 步骤在对话关闭时结束（没有对话时立即结束）。
    /// </summary>
    public class Step_ShowAssistantNHand : Step
    {
        /// <summary>
        /// story_info 对话 id；0 或 -1 时不显示对话
        /// </summary>
        public int sessionId;
        public bool mClickToDeactive;
        public bool show_mode;
        public bool big_prefab = true;
        public GUIFrameEventID frameEventId = GUIFrameEventID.eNone;
        public GUIFrameID _frameID;
        public string hand_root = string.Empty;
        public bool right = true;
        /// <summary>
        /// Swipe direction and backing of the hand; the hand effect has one look, so they are kept
        /// only.
        /// </summary>
        public bool direction_x;
        public bool show_hand_bg = true;
        /// <summary>
        /// Called once the assistant and the hand are shown.
        /// </summary>
        public Void_Void AssistantShowEvent;

        private bool waitClick;
        private bool waitDialogue;

        public override void Enter()
        {
            base.Enter();
            bool dialogue = ShowAssistant(sessionId, show_mode, big_prefab, mClickToDeactive);
            ShowHand(_frameID, hand_root, right);
            if (null != AssistantShowEvent)
            {
                AssistantShowEvent();
            }
            if (GUIFrameEventID.eNone != frameEventId)
            {
                waitClick = true;
                GUIEventMgr.funcs[(int)frameEventId] += OnBtnClick;
            }
            else if (dialogue)
            {
                waitDialogue = true;
                IEventFactory.GetInstance().RegisterEvent(Event_AssistantFrameDeactive.EVENT_ID, OnDialogueEnd);
            }
            else
            {
                Exit();
            }
        }
        public override void Exit()
        {
            if (waitClick)
            {
                waitClick = false;
                GUIEventMgr.funcs[(int)frameEventId] -= OnBtnClick;
            }
            if (waitDialogue)
            {
                waitDialogue = false;
                IEventFactory.GetInstance().UnregisterEvent(Event_AssistantFrameDeactive.EVENT_ID, OnDialogueEnd);
            }
            base.Exit();
        }
        void OnBtnClick(GameObject go, Object obj, string command)
        {
            HideHand();
            UICommonUtil.CloseAssistant();
            Exit();
        }
        void OnDialogueEnd(EventDataBase data)
        {
            Exit();
        }

        /// <summary>
        /// Shows the assistant with the lines of story session sessionId; false when there is
        /// none to show.
        /// </summary>
        internal static bool ShowAssistant(int sessionId, bool showMode, bool bigPrefab, bool clickToDeactive)
        {
            if (0 == sessionId || -1 == sessionId)
            {
                return false;
            }
            AssistantPopUpFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eAssistantPopUpFrame) as AssistantPopUpFrame;
            if (null != frame)
            {
                frame.SetRes(bigPrefab);
            }
            UICommonUtil.ShowAssistant(sessionId, showMode);
            if (null != frame)
            {
                frame.mClickToDeactive = clickToDeactive;
            }
            return true;
        }

        /// <summary>
        /// Points the hand at the object at path under the root of frame frameId.
        /// </summary>
        internal static void ShowHand(GUIFrameID frameId, string path, bool right)
        {
            GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)frameId);
            if (null == frame || null == frame.GetRoot())
            {
                Logger.LogWarning("error! newbie hand: frame not loaded, frameid=" + frameId);
                return;
            }
            UICommonUtil.ShowHand(string.Empty, frame.GetRoot().transform.Find(path), right);
        }

        internal static void HideHand()
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eHandsFrame);
        }
    }
}
