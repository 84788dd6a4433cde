/*
 * Shows the check-in help panel that CheckInFrame opens modally, loads its prefab synchronously,
 * and closes it on the eCloseCheckInHelp event or the Android back button.
 */
using System;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Event;
using UnityEngine;


namespace Welvavex.Logic.UI.Frame
{
    public class CheckInHelpFrame : GUIFrameDefaultImpl
    {
        public CheckInHelpFrame(Int32 id)
            : base(id)
        {
        }
        public override void OnActive()
        {
            base.OnActive();
            // Removed again in OnDeactive, so the close handler is registered only while the panel
            // is active.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseCheckInHelp] += OnClose;
        }


        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseCheckInHelp] -= OnClose;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            OnLoadFinished("", IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/ActivityReward/CheckIn/ActivityDailyGiftHelpFrame.prefab"));
        }

        //资源加载完成
        void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            GameObject go = InstantiateFrame((GameObject)asset.Asset);
            SetRoot(go);
        }
        

        void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            // Closes through Deactive on this frame's own id, where CheckInFrame uses BackFrame.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCheckInHelpFrame);
        }

        public override void CloseByAndroidBackBtn()
        {
            this.OnClose(null, null, string.Empty);
        }
    }
}
