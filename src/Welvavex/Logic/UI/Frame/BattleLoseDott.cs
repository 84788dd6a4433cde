/*
 * Dott defeat result screen. It uses the lose prefab and the SE_18 sound, and it replaces the
 * default refresh with one that depends on the current tower's state.
 */
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    public class BattleLoseDott : BattleDottResultBase
    {
        #region Frame

        public BattleLoseDott(int id) 
            : base(id)
        {
            prefabName = "UI/Prefab/Layer_Background/TVEBattleResultLose.prefab";
            activeSoundName = "SE_18.ogg";
        }

        /// <summary>
        /// With no tower info, or a tower whose hp is above 0, the tower-burst node is hidden and
        /// the army and rewards are filled as in the base. With hp of 0 or below, the tower-burst
        /// node is shown and the army node is hidden, and neither the army nor the rewards are
        /// refreshed.
        /// </summary>
        protected override void ReFresh()
        {
            var root = GetRoot();
            if (null == root)
                return;
            var towerburstGo = root.transform.Find("Towerburst").gameObject;
            var armyGo = root.transform.Find("Army").gameObject;

            var tStatus = LocalUserData.GetInstance().GameActInstance.GetCurTowerInfo();
            // Missing tower info falls back to the normal display and logs a warning.
            if (null == tStatus)
            {
                towerburstGo.SetActive(false);
                FreshPlayerForm();
                FreshReward();
                Logger.LogWarning("Error! tStatus is null");
                return;
            }

            if (0 < tStatus.gTower.hp)
            {
                towerburstGo.SetActive(false);
                FreshPlayerForm();
                   FreshReward();
            }
            else
            {
                towerburstGo.SetActive(true);
                armyGo.SetActive(false);
            }
        }

        #endregion
    }
}
