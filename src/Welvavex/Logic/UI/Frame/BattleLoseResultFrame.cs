/*
 * Loss screen for ordinary stages. It loads the lose prefab asynchronously, and once loaded it
 * instantiates the prefab, keeps a reference on the asset and shows a 3D hero under
 * background/CH_uiuse. On each activation it initialises the result UI, subscribes six event
 * handlers and removes them again on deactivation. It also stops the music, plays a loss sound,
 * hides Refight for arena and rob stages and then calls ShowButton.
 */
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Loss screen for ordinary stages. It hides Refight for the arena and rob stage types.
    /// </summary>
    public class BattleLoseResultFrame : BattleResultFrame
    {
        #region Frame

        public BattleLoseResultFrame(int id) : base(id)
        {
            // Points the parent-frame field at this loss frame's own ID.
            m_ParentFrame = GUIFrameID.eBattleLoseResultFrame;
        }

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

            // Runs before the handlers are subscribed.
            InitResultUI();
            // Handlers are added on every activation, so each one added here needs a matching
            // removal in OnDeactive to avoid stacking.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroUpdate] += LoseHeroUpdate;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroEvolve] += LoseHeroEvolve;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroGrowStar] += LoseHeroGrowStar;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroAddSoldier] += LoseHeroAddSoldier;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroReforce] += LoseHeroReforce;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMyChangeStrong] += GoToStrong;

            // Music is stopped so the loss sound plays on its own.
            AudioMgr.GetInstance().Stop();
            // Plays the loss sound once, at 0.8 volume.
            SoundMgr.GetInstance().Play("SE_18.ogg", 0.8f, false, false);

            // When the root is missing at activation, the Refight check is skipped but ShowButton
            // still runs.
            if (null != GetRoot())
            {
                // PVP类型 则不再有重新挑战按钮
                if (BattleData.GetInstance().stageType == ELevelType.ePvpArena ||
                    BattleData.GetInstance().stageType == ELevelType.eRob)
                {
                    // FindChild can return null when the prefab lacks this button, so the result
                    // is checked before use.
                    var btn = GetRoot().transform.FindChild("Button/Refight_button");
                    if (null != btn)
                    {
                        btn.gameObject.SetActive(false);
                    }
                }
            }

            // Runs last, after Refight may already have been hidden for arena and rob stages.
            ShowButton();
        }

        public override void OnDeactive()
        {
            // Removed before base.OnDeactive so no handler survives into the next showing.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroUpdate] -= LoseHeroUpdate;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroEvolve] -= LoseHeroEvolve;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroGrowStar] -= LoseHeroGrowStar;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroAddSoldier] -= LoseHeroAddSoldier;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoseHeroReforce] -= LoseHeroReforce;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMyChangeStrong] -= GoToStrong;

            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The loader is given its callback by name, as the string "OnLoadFinished".
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BattleResultLose.prefab", this, "OnLoadFinished");
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        protected override void OnLoadFinished(string name, AssetRef asset)
        {
            var go = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            // Takes a reference on the asset for as long as the instance is in use.
            asset.AddRef();
            SetRoot(go);
            // Uses the hero from the last player attack. If there is none, it uses the first
            // legion entry whose key is not 0.
            var record = BattleData.GetInstance().ReadRecord(ERecordType.eLastAtk_PlayerA);
            // record.data must hold a numeric hero id as text, because int.Parse throws otherwise.
            if (record != null)
                LoadHero3D(int.Parse(record.data.ToString()), go.transform.FindChild("background/CH_uiuse"));
            else if (BattleData.GetInstance().mLegionDataDic != null && BattleData.GetInstance().mLegionDataDic.Count > 0)
            {
                foreach (var pair in BattleData.GetInstance().mLegionDataDic)
                {
                    // Key 0 is skipped. For example, with keys 0, 7 and 12 in enumeration order,
                    // hero 7 is loaded.
                    if (pair.Key != 0)
                    {
                        LoadHero3D(pair.Key, go.transform.FindChild("background/CH_uiuse"));
                        // Only the first matching key loads a hero.
                        break;
                    }
                }
            }
        }

        #endregion

        #region BattleResult

        /// <summary>
        /// Buttons stay as the prefab and OnActive set them.
        /// </summary>
        protected override void ControlBtnShow()
        {
            // 战斗失败不再显示重打和回主城
            return;
        }

        #endregion
    }
}
