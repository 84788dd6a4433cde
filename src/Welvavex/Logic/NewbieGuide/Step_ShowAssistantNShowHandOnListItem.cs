using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 显示小助手对话和指向列表第 _index 项(从 1 起)的引导手，只有该项可点；
    /// frameEventId 的按钮被点击时手和对话消失，步骤结束
    /// </summary>
    public class Step_ShowAssistantNShowHandOnListItem : Step
    {
        public int sessionId;
        public bool mClickToDeactive;
        public bool show_mode;
        public bool right = true;
        public bool show_hand_bg = true;
        public GUIFrameEventID frameEventId = GUIFrameEventID.eNone;
        /// <summary>
        /// Path of the list; the items are its NewbiePlaceholder children.
        /// </summary>
        public string list_name = string.Empty;
        public int _index = 1;
        /// <summary>
        /// Child of the item the hand points at; empty for the item itself.
        /// </summary>
        public string root = string.Empty;
        public float w;
        public float h;
        public float z;
        /// <summary>
        /// Called once the hand is shown.
        /// </summary>
        public Bool_Void onShowHand;

        public override void Enter()
        {
            base.Enter();
            Step_ShowAssistantNHand.ShowAssistant(sessionId, show_mode, true, mClickToDeactive);
            if (null != GameObject.Find(list_name))
            {
                UICommonUtil.ManageList(_index, list_name, w, h, z, root);
            }
            else
            {
                Logger.LogWarning("error! newbie hand: list not found " + list_name);
            }
            if (null != onShowHand)
            {
                onShowHand();
            }
            GUIEventMgr.funcs[(int)frameEventId] += OnBtnClick;
        }
        public override void Exit()
        {
            GUIEventMgr.funcs[(int)frameEventId] -= OnBtnClick;
            base.Exit();
        }
        void OnBtnClick(GameObject go, Object obj, string command)
        {
            Step_ShowAssistantNHand.HideHand();
            UICommonUtil.CloseAssistant();
            Exit();
        }
    }
}
