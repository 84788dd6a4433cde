/*
 * Shows a message box whose prefab loads asynchronously and becomes the frame root when loading
 * completes. On activation it sets the label text from the language table and subscribes a cancel
 * handler that releases all modal frames.
 */
using ZensaRix.UI;
using UnityEngine;
using System;


namespace Welvavex.Logic.UI.Frame
{
    public class NoBuyBoxFrame : GUIFrameDefaultImpl
    {
        public NoBuyBoxFrame(int id) : base(id) { }

        public override void OnActive()
        {
            base.OnActive();
            // GetRoot below must already be set by OnLoadFinished before activation, or the label
            // lookup fails.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyNoTimes] += OnCancel;

            //更改提示内容
            GetRoot().transform.Find("Label_in").gameObject.GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(50040);
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyNoTimes] -= OnCancel;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The loader is given the callback as a string, so the handler must keep the exact
            // name OnLoadFinished.
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/MessageBox.prefab", this, "OnLoadFinished");
        }


        /// <summary>
        /// 取消按钮  关闭所有模态框
        /// </summary>
        private void OnCancel(GameObject go, UnityEngine.Object obj, string command)
        {
            // Closes every modal frame, not just this one.
            GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
        }

        private void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            asset.AddRef();
            SetRoot(InstantiateFrame(asset.Asset));

        }
    }
}
