/*
 * Loads a confirmation prefab asynchronously and sets its instance as the frame root. Most
 * lifecycle overrides only defer to the base class.
 */
using System;
using ZensaRix.Res;
using ZensaRix.UI;
using UnityEngine;
using ZensaRix.Db;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class WarningMessageFrame : GUIFrameDefaultImpl
    {
        public WarningMessageFrame(int id) : base(id) { }

        /// <summary>
        /// This empty override means the base OnInitOnce is never run for this frame.
        /// </summary>
        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Determine.prefab",
                this, "OnLoadFinished", true);
        }

        /// <summary>
        /// Called by name from the asynchronous loader. It instantiates the prefab, adds a
        /// reference to the asset and installs the instance as the root.
        /// </summary>
        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject go = InstantiateFrame(asset.Asset);
            asset.AddRef();
            SetRoot(go);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        private void OnChooseCard2SkillTree(GameObject go, UnityEngine.Object obj, string command)
        {
            
        }
    }
}
