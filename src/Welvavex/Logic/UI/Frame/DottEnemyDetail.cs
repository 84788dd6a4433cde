/*
 * Fills the enemy detail popup for one Dott stage. Each activation draws up to MaxEnemyCount enemy
 * icons, sets each enemy's health and energy bars, and fills in the gold and experience rewards.
 * The enemy list comes from the stage's form_id. Entries with hero_id 0 are drawn as soldier
 * squares and all others as hero cards, into slots army1 to army5. Bar levels depend on how the
 * stage id compares with the player's current Dott stage: earlier stages show empty bars, later
 * ones full bars, and the current one reads the saved enemy status.
 */
using ZensaRix.Db;
using ZensaRix.MLan;
using ZensaRix.Res;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class DottEnemyDetail : DottDetailBaseFrame
    {
        /// <summary>
        /// Fetched from the root after loading. The bar code checks it for null before use.
        /// </summary>
        private DottEnemyDetailMono frameMono;
        /// <summary>
        /// Caps both the icons and the bars. Slot names are 1-based while loop indexes are 0-based.
        /// </summary>
        private int MaxEnemyCount = 5;
        /// <summary>
        /// {0} receives i + 1, so list index 0 goes into "Enemy/enemy_army/army1".
        /// </summary>
        private string enemyIconLocPath = "Enemy/enemy_army/army{0}";

        public DottEnemyDetail(int id)
            : base(id)
        {
            prefabPath = "UI/Prefab/Layer_Background/TowerEnemyInfo.prefab";
        }

        public override void OnInitOnce()
        { }
        public override void OnActive()
        {
            base.OnActive();

            FreshEnemyIcon();

            FreshAward();
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        protected override void OnLoadFinished(string name, AssetRef asset)
        {
            base.OnLoadFinished(name, asset);
            // The base class sets the root first. GetComponent returns null if the prefab lacks
            // the component, and later calls assert on that.
            frameMono = (DottEnemyDetailMono)GetRoot().GetComponent(typeof(DottEnemyDetailMono));
        }

        private void FreshEnemyIcon()
        {
            FreshIcon();

            FreshBlood();
        }

        private void FreshAward()
        {
            //金钱
            if (null == GetRoot())
            {
                ZensaRix.Util.Logger.Assert(false, " FreshAward GetRoot() is Null! ");
                return;
            }
            // Concatenating the int gives "Reward/Reward1" for gold and "Reward/Reward2" for
            // experience.
            string path = "Reward/Reward";
            UICommonUtil.MakeGold(GetTveStageInfo().reward_gold, GetRoot().transform.FindChild(path + 1).gameObject);
            UICommonUtil.MakeExp(GetTveStageInfo().reward_exp, GetRoot().transform.FindChild(path + 2).gameObject);
        }

        private void FreshIcon()
        {
            if (null == GetRoot())
            {
                ZensaRix.Util.Logger.Assert(false, " GetRoot() is Null! ");
                return;
            }

            System.Collections.Generic.List<ZensaRix.Db.pve_form_info.pve_form_info_data> pveList =
                Welvavex.Logic.UData.Formula_cs.GetPveListByTveFormId(((tve_stage_info.tve_stage_info_data)GetStageInfo().GetData()).form_id);
            // Mathf.Min caps the loop. A list of 7 draws 5 icons, and a list of 3 fills army1 to
            // army3 and leaves the other slots untouched.
            for (int i = 0, count = Mathf.Min(MaxEnemyCount, pveList.Count); i < count; i++)
            {
                if (pveList[i].hero_id == 0)
                {
                    UICommonUtil.MakeSoldierSquareIcon(pveList[i], GetRoot().transform.FindChild(string.Format(enemyIconLocPath, i + 1)).gameObject);
                }
                else
                {
                    UICommonUtil.MakeHeroCard(pveList[i], GetRoot().transform.FindChild(string.Format(enemyIconLocPath, i + 1)).gameObject, null);
                }
            }
        }

        //生命格
        private void FreshBlood()
        {
            // With the current stage at 12, a detail id of 15 gives 1 (full bars), 9 gives 0
            // (empty bars), and 12 gives -1 (saved status).
            if (mDottStageId > LocalUserData.GetInstance().GameActInstance.GetCurDottStageId())
            {
                InitAllBlood(1);
            }
            else if (mDottStageId < LocalUserData.GetInstance().GameActInstance.GetCurDottStageId())
            {
                InitAllBlood(0);
            }
            else
            {
                InitAllBlood(-1);
            }

            // The title is set to the stage's wave_id and redrawn only when the Assert call
            // returns true.
            if (ZensaRix.Util.Logger.Assert(null != frameMono, "DottEnemyDetail frameMono is Null! "))
            {
                frameMono.titleStr = GetTveStageInfo().wave_id.ToString();
                frameMono.Fresh();
            }

        }

        private void InitAllBlood(int curStageCompare)//0-过去的，1-未来的，-1-当前闯塔
        {
            System.Collections.Generic.List<ZensaRix.Db.pve_form_info.pve_form_info_data> pveList =
                Welvavex.Logic.UData.Formula_cs.GetPveListByTveFormId(((tve_stage_info.tve_stage_info_data)GetStageInfo().GetData()).form_id);

            // Both values start at 1.0, and each branch then sets them for the enemy being drawn.
            float enengyPercent = 1.0f;
            float heroPercent = 1.0f;
            for (int i = 0, count = Mathf.Min(MaxEnemyCount, pveList.Count); i < count; i++)
            {
                if (curStageCompare == 0)
                {
                    enengyPercent = 0.0f;
                    heroPercent = 0.0f;
                }
                else if (curStageCompare == -1)
                {
                    // The lookup checks and reads key i + 1; with i = 0 it checks and reads 1.
                    if (null != LocalUserData.GetInstance().GameActInstance.GetEnemyFormStatus() 
                        && LocalUserData.GetInstance().GameActInstance.GetEnemyFormStatus().ContainsKey(i + 1))
                    {
                        // Stored values are scaled by 0.01, so an energy of 40 becomes 0.4 and a
                        // hero_hp of 100 becomes 1.0.
                        enengyPercent = LocalUserData.GetInstance().GameActInstance
                            .GetEnemyFormStatus()[i + 1].gForm.energy * 0.01f;
                        heroPercent = LocalUserData.GetInstance().GameActInstance
                            .GetEnemyFormStatus()[i + 1].gForm.hero_hp * 0.01f;
                    }
                    else
                    {
                        // An enemy with no saved status at the current stage is shown at full
                        // health and energy.
                        enengyPercent = 1.0f;
                        heroPercent = 1.0f;
                    }
                }
                else if (curStageCompare == 1)
                {
                    enengyPercent = 1.0f;
                    heroPercent = 1.0f;
                }

                if (null != frameMono)
                {
                    // The 0-based index i selects the bar pair for the same enemy whose icon went
                    // into slot i + 1.
                    frameMono.SetOneEnemyBlood(i, heroPercent, enengyPercent);
                }
                else
                {
                    ZensaRix.Util.Logger.Assert(null != frameMono, "DottEnemyDetail frameMono is Null! ");
                }
            }
        }
    }
}
