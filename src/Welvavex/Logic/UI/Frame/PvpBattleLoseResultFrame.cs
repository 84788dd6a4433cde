/*
 * Shows the PvP defeat screen from the PvpBattleLoseResult prefab, which is loaded asynchronously
 * and instantiated at the origin. On activation it subscribes base class handlers for hero
 * upgrade, evolve, star growth, soldier, reinforce and power-raise clicks, then calls ShowButton.
 * OnDeactive unsubscribes the same six handlers, so activations and deactivations must pair up.
 * ControlBtnShow is overridden with an empty body.
 */
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class PvpBattleLoseResultFrame : BattleResultFrame
    {
        public PvpBattleLoseResultFrame(int id)
            : base(id)
        {
        }
        /// <summary>
        /// Starts at eMax until it is set through mStageType.
        /// </summary>
        private ELevelType stageType = ELevelType.eMax;
        public ELevelType mStageType
        {
            get { return this.stageType; }
            set { this.stageType = value; }
        }
        protected GUIFrameID curGUIFrameID = GUIFrameID.eNone;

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
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroUpdate] += this.LoseHeroUpdate;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroEvolve] += this.LoseHeroEvolve;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroGrowStar] += this.LoseHeroGrowStar;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroAddSoldier] += this.LoseHeroAddSoldier;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroReforce] += this.LoseHeroReforce;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMyChangeStrong] += this.GoToStrong;//拔高战力
            this.ShowButton();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            // Removes exactly the six handlers that OnActive added.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroUpdate] -= this.LoseHeroUpdate;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroEvolve] -= this.LoseHeroEvolve;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroGrowStar] -= this.LoseHeroGrowStar;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroAddSoldier] -= this.LoseHeroAddSoldier;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroReforce] -= this.LoseHeroReforce;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMyChangeStrong] -= this.GoToStrong;//拔高战力
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is named as a string, so it must keep matching OnLoadFinished.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/PvpBattleLoseResult.prefab", this, "OnLoadFinished");
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        /// <summary>
        /// Empty override: this frame shows no buttons through the base class hook.
        /// </summary>
        protected override void ControlBtnShow()
        {
        }

        protected override void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject root = GameObject.Instantiate(
                asset.Asset,
                Vector3.zero, Quaternion.identity) as GameObject;
            // Takes a reference on the asset for this instance before the root is set.
            asset.AddRef();

            this.SetRoot(root);
            
        }
    }
}
