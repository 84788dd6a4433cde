/*
 * Arena victory result screen. It loads the ArenaBattleWinResult prefab asynchronously and, each
 * time it becomes active, writes the rank gained and the current arena rank into two labels.
 * ControlBtnShow is empty, so this frame changes no buttons.
 */
using ZensaRix.MLan;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    public class ArenaBattleWinResult : BattleResultFrame
    {
        public ArenaBattleWinResult(int id) : base(id)
        {
        }

        #region Frame

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ArenaBattleWinResult.prefab", this, "OnLoadFinished");
        }

        public override void OnActive()
        {
            base.OnActive();
            ShowPlayerArenaRank();
        }

        #endregion

        #region BattleResult

        protected override void ControlBtnShow()
        {
        }

        /// <summary>
        /// Rank gained is the battle's recorded arena rank minus the new history rank: 120 before
        /// and 100 after gives "20", which is formatted into text 60106. The current-rank label
        /// reads m_arenaRank.rank, a separate field from the history.
        /// </summary>
        public void ShowPlayerArenaRank()
        {
            var rankName = GetPath("rank_up_num").GetComponent<UILabel>();
            rankName.text = MLangMgr.Inst().GetTextById(60106,
                (BattleData.GetInstance().arenaRank - LocalUserData.GetInstance().m_arenaHistory.newRank).ToString());
            var rankNum = GetPath("rank_now_num").GetComponent<UILabel>();
            rankNum.text = LocalUserData.GetInstance().m_arenaRank.rank.ToString();
        }

        protected override void OnLoadFinished(string name, AssetRef asset)
        {
            base.OnLoadFinished(name, asset);
            if (null == GetRoot())
                return;
        }

        /// <summary>
        /// Finds a child by path under the root. While no root exists, it logs a warning and
        /// returns null.
        /// </summary>
        private Transform GetPath(string path)
        {
            if (null == GetRoot())
            {
                Logger.LogWarning("ArenaBattleWinResult GetPath()  GetRoot() is Null!");
                return null;
            }
            return GetRoot().transform.FindChild(path);
        }

        #endregion
    }
}
