/*
 * Shows a purchase-limit notice. The caller sets ui_type and then activates the frame, as the
 * birthday picker does with 0. The prefab loads asynchronously, and only the close event is
 * handled; it is subscribed on activation and removed on deactivation.
 */
using UnityEngine;
using System;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Purchase-limit notice dialog. Set ui_type before activation: 0 shows "BuyLose", 1 shows
    /// "BuyLose01", and any other value leaves both panels unchanged.
    /// </summary>
    public class BuyLimitJPFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        /// <summary>
        /// Read only in OnActive, so a change made while the frame is open has no effect until the
        /// next activation. An unset field is 0, which shows "BuyLose".
        /// </summary>
        public int ui_type;
        public BuyLimitJPFrame(Int32 id) : base(id) { }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();

            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eFrame_Close] += OnClose;

            // Both panels are set each time because the frame can be reused. Going from type 1 to
            // type 0 hides "BuyLose01" again instead of leaving both visible.
            if(ui_type==0)
            {
                GetRoot().transform.Find("BuyLose").gameObject.SetActive(true);
                GetRoot().transform.Find("BuyLose01").gameObject.SetActive(false);
            }
            else if(ui_type==1)
            {
                GetRoot().transform.Find("BuyLose").gameObject.SetActive(false);
                GetRoot().transform.Find("BuyLose01").gameObject.SetActive(true);
            }
        }

        public override void OnDeactive()
        {
            // Removes the handler added in OnActive so that repeat activations do not register
            // OnClose twice.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eFrame_Close] -= OnClose;

            base.OnDeactive();
        }

        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Deactive((int)ZensaRix.UI.GUIFrameID.eBuyLimitJPFrame, true);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/MessageBox_BuyLose.prefab", this, "OnLoadFinished", true, ZensaRix.Res.ELoadAsyncChannel.ByPriority);
        }

        private void OnLoadFinished(String name, ZensaRix.Res.AssetRef asset)
        {
            GameObject root = InstantiateFrame(asset.Asset);
            SetRoot(root);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }
    }
}
