/*
 * Gives frames a prefab loaded from a settable path and wires the generic close and
 * return-to-bottom events while active. OnLoadAsset starts an async load of prefabPath.
 * OnLoadFinished keeps the asset with an added reference and sets the instantiated object as root.
 * OnRelease drops the reference. OnActive subscribes the two handlers and OnDeactive unsubscribes
 * them, so they fire only while the frame is active.
 */
using System;
using ZensaRix;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class CommonFrame : GUIFrameDefaultImpl
    {
        private AssetRef frameAsset;

        //动态
        public string prefabPath = string.Empty;

        public CommonFrame(int id)
            : base(id)
        {

        }

        public virtual void FormBack(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        public virtual void BackBottom(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }


        public override void OnInitOnce()
        {            
        }
        public override void OnActive()
        {
            base.OnActive();

            // Delegates compare by target and method, so the new instances in OnDeactive remove
            // exactly these handlers.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += new GUIEventMgr.EventFunction(FormBack);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrameBottom] += new GUIEventMgr.EventFunction(BackBottom);
        }
        public override void OnDeactive()
        {
            base.OnDeactive();

            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] -= new GUIEventMgr.EventFunction(FormBack);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrameBottom] -= new GUIEventMgr.EventFunction(BackBottom);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished");
        }

        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            this.frameAsset = asset;
            // The reference is held until OnRelease, which releases it once and clears the field.
            this.frameAsset.AddRef();
            UnityEngine.GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
        }


        public override void OnRelease()
        {
            base.OnRelease();
            
            if (this.frameAsset != null)
            {
                this.frameAsset.Release();
                this.frameAsset = null;
            }
        }

    }
}
