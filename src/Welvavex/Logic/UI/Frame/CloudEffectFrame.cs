/*
 * Shows a cloud transition effect for a fixed time. Loading instantiates the effect prefab, sets
 * it as the root and calls loadFinishCb. Activation starts a 2000-interval timer and sends a
 * fade-in event. When the timer fires, the frame deactivates itself, which calls deactiveCb and
 * sends a hide event. Callers set both callback fields before these steps run.
 */
using System;
using ZensaRix.Res;
using ZensaRix.Util;
using ZensaRix.UI;
using Welvavex.Logic.Util;
using ZensaRix.Time;
using ZensaRix.Event;

namespace Welvavex.Logic.UI.Frame
{
    public class CloudEffectFrame : GUIFrameDefaultImpl
    {
        public Void_Void deactiveCb;
        public Void_Void loadFinishCb;

        public CloudEffectFrame(int id)
            : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();

            int timerId = 0;
            // The timer is created and started without keeping its id, so OnTimeUp is the only way
            // this activation ends on its own.
            TimerFactory.GetInstance().Create(2000, OnTimeUp, out timerId, false, false, true);
            TimerFactory.GetInstance().Start(timerId);

            IEventFactory.GetInstance().SendEvent(new Event_CutScenesCloudFade(ECloudFadeType.eCloudFadeIn));
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            if (deactiveCb != null)
                deactiveCb();
            IEventFactory.GetInstance().SendEvent(new Event_CutScenesCloudFade(ECloudFadeType.eCloudHide));
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Effect/UICloudEffect.prefab", this, "OnLoadUIFinished", true, ELoadAsyncChannel.FromDisk);
        }

        private void OnLoadUIFinished(string name, AssetRef asset)
        {
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            // The asset reference count is raised because the instantiated root keeps using the
            // loaded prefab.
            asset.AddRef();
            SetRoot(go);

            if (loadFinishCb != null)
                loadFinishCb();
        }

        void OnTimeUp()
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCloudEffectFrame, true);
        }
    }
}
