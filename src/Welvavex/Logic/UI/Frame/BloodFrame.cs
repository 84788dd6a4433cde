/*
 * Shows a full-screen blood overlay. The prefab is loaded asynchronously, and its instance becomes
 * the frame root when loading finishes. Activation binds every UIAnchor under the root to the
 * default UI camera, and StartBlood plays the four corner animations.
 */
using UnityEngine;
using System;

namespace Welvavex.Logic.UI.Frame
{
    public class BloodFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        public BloodFrame(Int32 id) : base(id) { }

        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();

            Camera theCamera = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            // Anchors under the root follow the default UI camera, so the corner pieces sit at
            // that camera's screen corners.
            Component[] comps = root.GetComponentsInChildren(typeof(UIAnchor));
            for (int i = 0, imax = comps.Length; i < imax; ++i)
            {
                ((UIAnchor)comps[i]).uiCamera = theCamera;
            }
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ScreenBlood.prefab", this, "OnLoadFinished", true, ZensaRix.Res.ELoadAsyncChannel.ByPriority);
        }

        private void OnLoadFinished(String name, ZensaRix.Res.AssetRef asset)
        {
            GameObject root = UnityEngine.GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(root);
        }

        /// <summary>
        /// Needs the root set in OnLoadFinished; it plays the Animation on the corner child under
        /// each of the four anchors.
        /// </summary>
        public void StartBlood()
        {
            root.transform.FindChild("Anchor_LT/LT").GetComponent<Animation>().Play();
            root.transform.FindChild("Anchor_LB/LB").GetComponent<Animation>().Play();
            root.transform.FindChild("Anchor_RT/RT").GetComponent<Animation>().Play();
            root.transform.FindChild("Anchor_RB/RB").GetComponent<Animation>().Play();
        }
    }
}
