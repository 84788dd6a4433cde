/*
 * Arena defeat result screen. When active, it subscribes six frame events to the LoseHero handlers
 * and GoToStrong, and it detaches them again on destroy. It loads the BattleResultLose prefab
 * asynchronously and, once the prefab is instantiated, shows a 3D hero model chosen from the last
 * battle record. Its button layout leaves Continue as the only visible choice.
 */
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    public class ArenaBattleLoseResult : BattleResultFrame
    {
        public ArenaBattleLoseResult(int id) : base(id)
        {
        }

        #region Frame

        public override void OnActive()
        {
            base.OnActive();
            // Any earlier subscription is removed first, so each handler is added once; they are released in OnDestroy.
            RemoveHandlers();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroUpdate] += LoseHeroUpdate;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroEvolve] += LoseHeroEvolve;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroGrowStar] += LoseHeroGrowStar;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroAddSoldier] += LoseHeroAddSoldier;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroReforce] += LoseHeroReforce;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMyChangeStrong] += GoToStrong;
            ShowButton();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            RemoveHandlers();
        }

        /// <summary>
        /// Removing a delegate that was never added does nothing, so this is harmless both on the
        /// first OnActive and on a destroy that follows no activation.
        /// </summary>
        private void RemoveHandlers()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroUpdate] -= LoseHeroUpdate;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroEvolve] -= LoseHeroEvolve;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroGrowStar] -= LoseHeroGrowStar;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroAddSoldier] -= LoseHeroAddSoldier;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroReforce] -= LoseHeroReforce;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMyChangeStrong] -= GoToStrong;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BattleResultLose.prefab", this, "OnLoadFinished");
        }

        protected override void OnLoadFinished(string name, AssetRef asset)
        {
            base.OnLoadFinished(name, asset);
            // Without a root there is no transform in which to find the model anchor, so no hero
            // model is loaded.
            if (null == GetRoot())
                return;
            // The record's data holds a hero id as text. Data "1024" is parsed to 1024 and the
            // model goes under background/CH_uiuse. No record means no model, and a non-numeric
            // value makes int.Parse throw.
            var record = BattleData.GetInstance().ReadRecord(ERecordType.eLastAtk_PlayerA);
            if (record != null)
                LoadHero3D(int.Parse(record.data.ToString()), GetRoot().transform.FindChild("background/CH_uiuse"));
        }

        #endregion

        #region BattleResult

        /// <summary>
        /// The arena loss offers no refight and no return to the map, so Continue is the only exit.
        /// </summary>
        protected override void ControlBtnShow()
        {
            GetRoot().transform.Find("Button/Refight_button").gameObject.SetActive(false);
            GetRoot().transform.Find("Button/Map_button").gameObject.SetActive(false);
            GetRoot().transform.Find("Button/Continue_button").gameObject.SetActive(true);
        }

        #endregion
    }
}
