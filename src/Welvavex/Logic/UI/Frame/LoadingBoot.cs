/*
 * Shows the boot loading screen. The prefab is loaded synchronously in OnLoadAsset and
 * instantiated as the frame root, and its asset reference is held until OnRelease. On activation
 * the NetStat label gets the localized slow-network text. During the login stage the progress
 * slider is hidden, both when the asset finishes loading and when the frame is activated.
 */
using System;
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.MLan;
using ZensaRix.UI;
using ZensaRix.NetWork;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using ZensaRix.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class LoadingBootState
    {

    }

    public class LoadingBootFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        private AssetRef frameAsset;
        protected String prefabPath = "UI/Prefab/Layer_Background/LoadingBoot.prefab";

        public LoadingBootFrame(Int32 id) : base(id) { }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnActive()
        {
            base.OnActive();
            GetRoot().transform.Find("Slider/NetStat").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetInterErrStr(InterErrStrId.NET_SLOW);

            if(StageMgr.Inst().GetCurStageType() == EStageType.eStageLogin)
            {
                //平台login后处理
                HideSlider();
            }
        }

        public override void OnLoadAsset()
        {
            // Loads immediately rather than asynchronously, so the root exists as soon as
            // OnLoadAsset returns; an empty name is passed because OnLoadFinished does not read
            // it.
            OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(prefabPath, true));
        }

        protected virtual void OnLoadFinished(String name, AssetRef asset)
        {
            frameAsset = asset;
            // The reference taken here is given back in OnRelease.
            frameAsset.AddRef();
            GameObject frameRoot = InstantiateFrame(asset.Asset);
            SetRoot(frameRoot);
            if (StageMgr.Inst().GetCurStageType() == EStageType.eStageLogin)
            {
                //平台login后处理
                HideSlider();
            }
            SetAdaptType(GUIAssetType.EAdaptType.EAT_LONG_EDGE);
        }

        public override void OnRelease()
        {
            base.OnRelease();
            if (null != frameAsset)
            {
                frameAsset.Release();
                // Cleared after release, so a second OnRelease does not release it again.
                frameAsset = null;
            }
        }

        public void HideSlider()
        {
            // Without a root, the assert is logged and nothing is hidden; a missing Slider child
            // is also skipped without a message.
            if(null == GetRoot())
            {
                ZensaRix.Util.Logger.Assert(null != GetRoot(), this.GetType().ToString() + " GetRoot() is null!!!");
                return;
            }
            Transform sliderTrans = GetRoot().transform.FindChild("Slider");
            if(null != sliderTrans)
            {
                sliderTrans.gameObject.SetActive(false);
            }
        }

        //Loading界面有自带的开关动画
        public override bool IsCustomOpenCloseAnimation()
        {
            return true;
        }
    }
}
