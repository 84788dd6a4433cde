/*
 * Keeps the client-side state of the DOTT tower mode and answers whether it can be opened, fought
 * or reset. UpdateDottStage applies a server playerGlory snapshot in one pass, filling the enemy
 * status table, the current stage id, the player squad slots, the per-card battle status and the
 * tower record, plus the used and maximum reset counts. Battle results come back through
 * UpdateDottBattleEnd, which drops squads whose hero has no hp left before moving to the new stage
 * id. Stage and wave data are read through Formula_cs and pushed into LocalUserData as pve forms,
 * and rank lists and player details are cached separately.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Db;
using ZensaRix.Util;
using ZensaRix.Event;
using Logger = ZensaRix.Util.Logger;


namespace Welvavex.Logic.UData.GActData
{
    public partial class GameActData
    {
        #region 战斗会话 Battle Seesion
        public float curEnergy;
        /// <summary>
        /// Resets already used; EnableReSetDott compares it with maxCnt, GetDottLimitTimes
        /// subtracts it from maxCnt, and ReSetDottInfo raises it by one.
        /// </summary>
        private int cnt;
        /// <summary>
        /// Upper bound on resets, set from the server snapshot or through UpdateDottMaxCount.
        /// </summary>
        private int maxCnt;

        /// <summary>
        /// 玩家战斗会话
        /// </summary>
        /// <value>The player battle CLS.</value>
        public float playerBattleEnergy
        {
            get { return curEnergy; }
            set { curEnergy = value; }
        }
        #endregion


        #region  没有用过

        public void UpdateDottMaxCount(int maxcount)
        {
            maxCnt = maxcount;
        }

        #endregion

        #region 途检 local memeber  叛逆的始创者
        /// <summary>
        /// DOTT途检有效玩家卡牌id
        /// 玩家的DOTT卡牌的Id 满足有效条件
        /// </summary>
        public const int DOTTCLEATID = 0;
        /// <summary>
        /// dott途检失败标识
        /// </summary>
        public const int DOTTFAILED = -1;


        public void UpdateDottStage(playerGlory pG)
        {
            // A null snapshot asserts and returns before any field is touched, so the previous
            // stage, forms, cards and counts stay as they were.
            if (pG == null)
            {
                Logger.Assert(false, " playerGlory is Null! ");
                return;
            }
            // Each part of the snapshot goes to its own updater; the tower is passed without
            // withoutBuff, so the tower record is replaced rather than patched.
            UpdateEnemyDottStatus(pG.stageCard);
            UpdateDottStageId(pG.curStage);
            UpdateDottForm(pG.forms);
            InitDottCards(pG.cards);
            cnt = pG.cnt;
            maxCnt = pG.maxCnt;
            UpdateTowerInfo(pG.towerInfo);
        }



        private int mGloryIcon;
        public int GloryIcon
        {
            get { return mGloryIcon; }
        }
        public void UpdateGloryIcon(int gloryIcon)
        {
            mGloryIcon = gloryIcon;
        }
        #endregion

        #region 玩家卡牌 playerForm&Info
        /// <summary>
        /// Battle status of each player card, keyed by card list id; values are CardBattleStatus
        /// objects that GetCardDottStatusByCardId casts back.
        /// </summary>
        System.Collections.SortedList allCards = null;

        public void InitDottCards(List<gloryCard> gCards)
        {
            // Clearing happens before the empty check, so an empty or null list still wipes the
            // previous cards instead of keeping stale ones.
            if (allCards != null)
            {
                allCards.Clear();
            }
            if (gCards == null || 0 >= gCards.Count)
            {
                Logger.LogWarning(" UpdateDottCards :  gCards has nothing!");
                return;
            }
            if (allCards == null)
            {
                allCards = new System.Collections.SortedList();
            }
            for (int i = 0, imax = gCards.Count; i < imax; i++)
            {
                if (gCards[i] == null)
                {
                    continue;
                }
                // Entries go through the shared upsert, so a repeated card id keeps the status
                // built from its last occurrence.
                UpdatePlayerBattleInfo_ByCardState(gCards[i].id, new CardBattleStatus(gCards[i]));
            }
        }

        public void UpdateDottCards(List<gloryCard> gCards)
        {
            // Unlike InitDottCards this merges into allCards without clearing, and it does not
            // skip null entries, so each element must be non-null.
            if (gCards == null || 0 >= gCards.Count)
            {
                Logger.LogWarning("UpdateDottCards_Addition gCards is None!");
                return;
            }

            for (int i = 0, imax = gCards.Count; i < imax; i++)
            {
                UpdatePlayerBattleInfo_ByCardState(gCards[i].id, new CardBattleStatus(gCards[i]));
            }
        }

        /// <summary>
        /// 更新玩家战斗信息 通过卡牌状态信息  
        /// </summary>
        public void UpdatePlayerBattleInfo_ByCardState(int cardListId, CardBattleStatus cg)
        {
            // Created on demand so this can be used before InitDottCards has run.
            if (allCards == null)
            {
                allCards = new System.Collections.SortedList();
            }
            if (!allCards.ContainsKey(cardListId))
            {
                allCards.Add(cardListId, cg);
            }
            else
            {
                allCards[cardListId] = cg;
            }
        }

        /// <summary>
        /// Player squad slots keyed by form idx, each value a FormListData pairing the form row
        /// with its card row; FightEnable needs at least one entry.
        /// </summary>
        private System.Collections.SortedList dottForms = null;
        /// <summary>
        /// 玩家战队 playerForm***************
        /// </summary>
        /// <returns>The pve_form data list.</returns>
        public System.Collections.SortedList GetDottForms()
        {
            return dottForms;
        }
        public void UpdateDottForm(List<playerForm> forms)
        {
            // forms must be non-null because the loop walks it; the old slots are cleared first so
            // the result holds only the usable entries of this list.
            if (dottForms != null)
            {
                dottForms.Clear();
            }
            foreach (playerForm tData in forms)
            {
                // A card id equal to DOTTFAILED marks an empty slot and is skipped silently, while
                // an id that Formula_cs rejects is skipped with a warning.
                if (tData.card_id == DOTTFAILED)
                {
                    continue;
                }
                if (!Formula_cs.IsCardUseableForFrm(tData.card_id))
                {
                    Logger.LogWarning("Can't Add Card whit id :" + tData.card_id + " into FormDic");
                    continue;
                }
                // The form_list row built from the server form is stored under its idx;
                // AddDottForm decides what happens to a repeated idx.
                form_list.form_list_data tWillData = Formula_cs.GetFormListByPlayerForm(tData);
                AddDottForm(tWillData);
            }
        }
        #endregion

        /// <summary>
        /// 玩家状态数据 cardbattleStatus 敌人状态数据****************
        /// </summary>
        /// <value>The enemy form status.</value>
        private Dictionary<int, CardBattleStatus> enemyFormStatus = null;
        /// <summary>
        /// Returns the dictionary itself, or null before any enemy update; a reference kept by a
        /// caller is no longer the one in use after UpdateEnemyDottStatus swaps in a new
        /// dictionary.
        /// </summary>
        public Dictionary<int, CardBattleStatus> GetEnemyFormStatus()
        {
            return enemyFormStatus;
        }
       
        /// <summary>
        /// 通过 战队id 获取状态CardBattleStatus
        /// </summary>
        /// <returns><see cref="CardBattleStatus"/></returns>
        /// <param name="legionId"> 战队id.</param>
        public CardBattleStatus GetEnemyFormStatus_ByFormId(int legionId)
        {
            // A missing table and an unknown legion id both log and return null, so callers must
            // check the result.
            if (enemyFormStatus == null || !enemyFormStatus.ContainsKey(legionId))
            {
                Logger.LogWarning("GetEnemyFormStatus_ByFormId Get EnemyFormStatus is Null!");
                return null;
            }
            return enemyFormStatus[legionId];
        }
        
        public void UpdateEnemyBattleInfo(CardBattleStatus cStatus)
        {
            if (cStatus == null)
            {
                Logger.LogWarning(" UpdateEnemyBattleInfo  cStatus is null! ");
                return;
            }
            if (enemyFormStatus == null)
            {
                enemyFormStatus = new Dictionary<int, CardBattleStatus>();
            }
            // Entries are keyed by the status's gForm.form_id, so cStatus.gForm must be set; a
            // status for a form already present replaces the old one.
            if (enemyFormStatus.ContainsKey(cStatus.gForm.form_id))
            {
                enemyFormStatus[cStatus.gForm.form_id] = cStatus;
            }
            else
            {
                enemyFormStatus.Add(cStatus.gForm.form_id, cStatus);
            }
        }



        public void ClearEnemyBattleInfo()
        {
            // A new empty dictionary replaces the old one only when one exists; a null table stays
            // null, which GetEnemyFormStatus_ByFormId handles like a missing id.
            if (enemyFormStatus != null)
            {
                enemyFormStatus = new Dictionary<int, CardBattleStatus>();
            }
        }



        #region 系统状态 System Status
        /// <summary>
        /// A stage id of DOTTFAILED, the initial value, means the mode is not open; every other id,
        /// 0 included, counts as open.
        /// </summary>
        public bool EnableOpenDott()
        {
            if (curDottStageId == DOTTFAILED)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Dot途检 可以战斗
        /// </summary>
        public bool FightEnable()
        {
            // Fighting additionally needs at least one squad slot in dottForms.
            if (!EnableOpenDott())
            {
                return false;
            }
            if (dottForms == null || 0 >= dottForms.Count)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// DOTT可重置数量 剩余重置数量
        /// </summary>
        /// <value><c>true</c> if this instance enable re set dott; otherwise, <c>false</c>.</value>
        public bool EnableReSetDott()
        {
            // Example: with maxCnt 3 and cnt 2 a reset is still allowed; after ReSetDottInfo
            // raises cnt to 3 it is not. With both at 0 no reset is allowed.
            if (cnt >= maxCnt)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// dott 战役失败
        /// </summary>
        public bool Failed()
        {
            // Only a tower record whose hp is above 0 counts as alive; no record, a null tower or
            // hp of 0 or less all count as failed.
            if (GetCurTowerInfo() != null && GetCurTowerInfo().gTower != null && 0 < GetCurTowerInfo().gTower.hp)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// DOTT所有关卡通过
        /// </summary>
        public bool AllClear()
        {
            // Stage id 0 means every stage is cleared; it equals DOTTCLEATID.
            return 0 == curDottStageId;
        }
        public bool EnableFightDott()
        {
            // GetDottEnemy returns null for an unknown stage id, so the stage checks run before
            // the enemy lookup is dereferenced.
            return EnableOpenDott() && !AllClear() && !Failed() && GetDottEnemy(GetCurDottStageId()).GetEnemyType() == EDottEnemyType.eEnemy;
        }
        /// <summary>
        /// 获得Dott途检次数  当日途检时间剩余 按次数算
        /// </summary>
        /// <param name="totalLimit">Total limit.</param>
        /// <param name="left">Left.</param>
        public void GetDottLimitTimes(out int totalLimit, out int left)
        {
            // Example: maxCnt 5 and cnt 2 give totalLimit 5 and left 3; left is not clamped at
            // zero.
            totalLimit = maxCnt;
            left = maxCnt - cnt;
            return;
        }

        #endregion
        #region 战队  form_list
        public void AddDottForm(form_list.form_list_data data)
        {
            // The table is created before the null check, so even a null argument leaves an empty
            // dottForms behind.
            if (dottForms == null)
            {
                dottForms = new System.Collections.SortedList();
            }
            if (data == null)
            {
                Logger.LogWarning("forms find nothing!!!");
                return;
            }
            int tIndex = data.idx;
            FormListData tTargetData = null;
            // A repeated idx reuses the slot already stored and overwrites both its form and card
            // data, so the last form with that idx wins.
            if (dottForms.ContainsKey(tIndex))
            {
                Logger.LogMsg("duplicate idx for DottForms!" + tIndex.ToString());
                tTargetData = (FormListData)dottForms[tIndex];
            }
            else
            {
                tTargetData = new FormListData();
                dottForms.Add(tIndex, tTargetData);
            }
            tTargetData.formListData = data;
            // The card row is looked up again from the form's card_id each time, keeping the pair
            // consistent.
            tTargetData.cardListData = Formula_cs.GetCardListById(data.card_id);
        }

        /// <summary>
        /// 强化界面 取队伍信息逻辑必须拿到的数据 - 卡牌属于最新的，重复添加也应该刷新
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="rd">Rd.</param>
        public void UpdateDottForm_Native(int index, RoleData rd)
        {
            // Unlike AddDottForm this keys by the caller's index, and a null rd is used to remove
            // a slot.
            if (dottForms == null)
            {
                Logger.LogWarning(" Glory Player form is Null! ");
                dottForms = new System.Collections.SortedList();
            }
            // Four cases: slot present and rd null removes it; slot present and rd given swaps the
            // card in place; slot absent and rd given adds a new slot; slot absent and rd null
            // asserts and changes nothing.
            if (dottForms.ContainsKey(index))
            {
                if (rd == null)
                {
                    dottForms.Remove(index);
                }
                else
                {
                    // The existing slot keeps its FormListData and takes the new card, since
                    // TakeDownDeadLegion casts the values to FormListData.
                    FormListData tExisting = (FormListData)dottForms[index];
                    tExisting.cardListData = rd.cardListData;
                    tExisting.formListData.card_id = rd.cardListData.id;
                }
            }
            else
            {
                if (rd == null)
                {
                    Logger.Assert(false, " roleData is null to add for player glory form! ");
                    return;
                }
                // New slots get fixed placeholder form values: id and form_id are 1, idx is the
                // squad index and positions sit at 10/0/10.
                FormListData tData = new FormListData();
                tData.cardListData = rd.cardListData;
                tData.formListData = new form_list.form_list_data();
                tData.formListData.id = 1;
                tData.formListData.form_id = 1;
                tData.formListData.team_type = 1;
                tData.formListData.card_id = rd.cardListData.id;
                tData.formListData.team_shape = 1;
                tData.formListData.pos_x = 10.0F;
                tData.formListData.pos_y = 0.0F;
                tData.formListData.pos_z = 10.0F;
                tData.formListData.hero_pos_x = 10.0F;
                tData.formListData.hero_pos_y = 00.0F;
                tData.formListData.hero_pos_z = 10.0F;
                tData.formListData.status = 1;
                tData.formListData.idx = index;
                dottForms.Add(index, tData);
            }
        }


        #endregion
        #region 关卡数据 Dott Stage 相关逻辑
        /// <summary>
        /// 获得关卡敌人数据
        /// </summary>
        /// <returns>The enemy.</returns>
        /// <param name="stageId">Stage identifier.</param>
        public DottEnemyData GetDottEnemy(int stageId)
        {
            // Each call builds a new DottEnemyData from the stage row, so results are not cached;
            // an unknown id logs and returns null.
            tve_stage_info.tve_stage_info_data tResult = Formula_cs.GetTveStageInfoById(stageId);
            if (tResult == null)
            {
                Logger.LogWarning("tve_stage_info.tve_stage_info_data not found data by stageId:" + stageId.ToString());
                return null;
            }
            return new DottEnemyData(tResult);
        }
        /// <summary>
        /// 获取最真实的卡牌战斗状态 使用真实数据(来自playerGlory.cards) 
        /// </summary>
        /// <returns><see cref="CardBattleStatus"/></returns>
        /// <param name="cardListId">卡牌的cardlist 数据id.</param>
        public CardBattleStatus GetCardDottStatusByCardId(int cardListId)
        {
            // Null when no cards were ever loaded; a missing id also logs a warning.
            // TakeDownDeadLegion skips slots that get null here.
            if (allCards == null)
            {
                return null;
            }
            if (allCards.ContainsKey(cardListId))
            {
                return allCards[cardListId] as CardBattleStatus;
            }
            else
            {
                Logger.LogWarning(" not found GloryCard Info for CardListID:" + cardListId.ToString());
                return null;
            }
        }

        /// <summary>
        /// Starts at DOTTFAILED so the mode reads as closed until a snapshot or a battle end
        /// supplies a stage id.
        /// </summary>
        private int curDottStageId = DOTTFAILED;
        public void UpdateDottStageId(int newId)
        {
            curDottStageId = newId;
        }

        /// <summary>
        /// 敌人状态那个
        /// </summary>
        /// <param name="enemyForms">Enemy forms.</param>
        public void UpdateEnemyDottStatus(List<gloryFormUpdate> enemyForms)
        {
            // A null list leaves the previous enemy table in place.
            if (enemyForms == null)
            {
                Logger.LogWarning(" UpdateEnmeyDottStatus  enemyForms is Null! ");
                return;
            }
            // The new table is filled completely and only then assigned, so the old one stays in
            // use until the new one is done and forms absent from this list are dropped.
            Dictionary<int, CardBattleStatus> tData = new Dictionary<int, CardBattleStatus>();
            for (int i = 0, imax = enemyForms.Count; i < imax; i++)
            {
                if (enemyForms[i] == null)
                {
                    continue;
                }
                // A repeated form_id logs and keeps the status from its last occurrence.
                if (tData.ContainsKey(enemyForms[i].form_id))
                {
                    Logger.LogWarning("Duplicate enemyForms form_id:" + enemyForms[i].form_id.ToString());
                    tData[enemyForms[i].form_id] = new CardBattleStatus(enemyForms[i]);
                }
                else
                {
                    tData.Add(enemyForms[i].form_id, new CardBattleStatus(enemyForms[i]));
                }
            }
            enemyFormStatus = tData;
        }

        /// <summary>
        /// 世界boss 战斗 状态  没有使用
        /// </summary>
        /// <param name="heroHp">Hero hp.</param>
        public void UpdateWorldBossStatus(int heroHp){
            List<CardBattleStatus> battleStatus = new List<CardBattleStatus>();
            CardBattleStatus hero = new CardBattleStatus(heroHp);
            battleStatus.Add(hero);
        }
        #endregion
        #region 当前关卡

        /// <summary>
        /// 获取当前关卡的所有tve_stage  tveStage 是战斗结束那个波次
        /// </summary>
        /// <returns>The cur all tve stage info.</returns>
        public List<tve_stage_info.tve_stage_info_data> GetCurAllTveStageInfo()
        {
            List<tve_stage_info.tve_stage_info_data> tData = new List<tve_stage_info.tve_stage_info_data>();
            DottEnemyData tEnemy = null;
            tve_stage_info.tve_stage_info_data tResult = null;
            // Walks consecutive stage ids from the current one and collects each stage's row while
            // its enemy type is eEnemy. Example: current stage 5, with stages 5 and 6 of type
            // eEnemy and 7 of another type, returns the rows of 5 and 6.
            int tStageId = curDottStageId;
            while (true)
            {
                tEnemy = GetDottEnemy(tStageId);
                // A missing stage ends the walk with an assertion; rows gathered so far are still
                // returned, so a failed first lookup gives an empty list.
                if (tEnemy == null)
                {
                    tStageId++;
                    Logger.Assert(false, " not found DottEnemyData for stageId:" + tStageId.ToString());
                    break;
                }
                // The first stage of another enemy type ends the run of waves without an
                // assertion.
                if (tEnemy.GetEnemyType() != EDottEnemyType.eEnemy)
                {
                    break;
                }
                tResult = tEnemy.GetData() as tve_stage_info.tve_stage_info_data;
                if (tResult == null)
                {
                    tStageId++;
                    Logger.Assert(false, " not found tve_stage_info.tve_stage_info.data for stageId:" + tStageId.ToString());
                    break;
                }
                tData.Add(tResult);
                tStageId++;
            }
            return tData;
        }

        public void NetUpdateDottEnemyForms(List<tve_stage_info.tve_stage_info_data> datas)
        {
            // datas must be non-null. The pve form table in LocalUserData is emptied first, so
            // afterwards it holds only these waves. Example: three stage rows become waves 1, 2
            // and 3, each filled from the tve forms of that row's form_id.
            LocalUserData.GetInstance().pveFormDatasDic.Clear();
            for (int i = 0, imax = datas.Count; i < imax; i++)
            {
                NetUpdateDottEnemyForms_OneWave(Formula_cs.GetTveFormInfoById(datas[i].form_id), i + 1);
            }
        }


        /// <summary>
        ///  更新敌人Dott战队，波次 同一波次可能会有多个敌人战队。
        /// </summary>
        private void NetUpdateDottEnemyForms_OneWave(List<tve_form_info.tve_form_info_data> datas,
                                                     int wave)
        {
            // An empty wave asserts and is skipped, leaving the other waves unaffected.
            if (datas == null || 0 >= datas.Count)
            {
                Logger.Assert(false, "tve form datas null!!");
                return;
            }
            pve_form_info.pve_form_info_data tPveData;
            for (int i = 0, imax = datas.Count; i < imax; i++)
            {
                // Every form of a wave gets the same wave number, so one wave can hold several
                // enemy squads.
                tPveData = Formula_cs.GetPveFormInfoByTveForm(datas[i]);
                tPveData.wave = wave;
                tPveData.level_id = 0; // 强制设置level_id 为0
                LocalUserData.GetInstance().AddPveFormData_Info(tPveData);
            }
        }
        #region 类拷贝方法

        /// <summary>
        /// 获取当前关卡 DottStageid
        /// </summary>
        /// <returns>The curlevel.</returns>
        public int GetCurDottStageId()
        {
            return curDottStageId;
        }

        /// <summary>
        /// 获得DotttStageEnemy
        /// </summary>
        /// <returns>The cur stage.</returns>
        public DottEnemyData GetCurDottStage()
        {
            // Same as GetDottEnemy on the current id, so it returns null until a valid stage id is
            // known.
            return GetDottEnemy(GetCurDottStageId());

        }

        #endregion


        #endregion

        #region 当前英灵塔 Tower数据

        /// <summary>
        /// Current tower record; null until the first UpdateTowerInfo, and read by Failed,
        /// ReSetDottInfo and ReSetBuff.
        /// </summary>
        TowerBattleStatus tInfo = null;

        /// <summary>
        /// 更新战塔数据  不包含战塔增益 elite_hp 
        /// </summary>
        /// <param name="gT">G.</param>
        public void UpdateTowerInfo(gloryTower gT,bool withoutBuff = false)
        {
            // With withoutBuff only the hp is copied into the tower already held, so a full update
            // with a non-null tower must have run before; a null gT changes nothing.
            if (withoutBuff)
            {
                if (gT != null)
                {
                    tInfo.gTower.hp = gT.hp;
                }
                return;
            }
            // A full update wraps gT in a new TowerBattleStatus, dropping the earlier buffs and hp
            // of the old record; gT may be null, which Failed reads as failed.
            tInfo = new TowerBattleStatus();
            tInfo.gTower = gT;
        }
        public TowerBattleStatus GetCurTowerInfo()
        {
            return tInfo;
        }
        System.Collections.SortedList dottRankList = null;

        public System.Collections.SortedList GetDottRank()
        {
            return dottRankList;
        }
        public void UpdateRankList(List<rankInfo> ranks)
        {
            // The list is replaced before the empty check, so an empty or null ranks argument
            // leaves an empty list rather than the old ranking.
            dottRankList = new System.Collections.SortedList();
            if (ranks == null || 0 >= ranks.Count)
            {
                Logger.LogWarning(" UpdateDottRankList is null! ");
                return;
            }
            for (int i = 0, imax = ranks.Count; i < imax; i++)
            {
                // Keyed by rank; a repeated rank keeps the first entry and drops later ones.
                if (dottRankList.ContainsKey(ranks[i].rank))
                {
                    Logger.LogWarning(" duplicate rank DottRankList id:" + ranks[i].rank.ToString());
                    continue;
                }
                dottRankList.Add(ranks[i].rank, ranks[i]);
            }
        }



        /// <summary>
        /// 获取玩家详细信息  通过玩家Id
        /// </summary>
        /// <returns>The dott rank player detail.</returns>
        /// <param name="playerId">Player identifier.</param>
        public PlayerDottRankInfo GetDottRankPlayerDetail(string playerId)
        {
            // Details exist only for players stored through UpdateDottRankInfo; any other id logs
            // and returns null.
            if (dottRankDetailDic.ContainsKey(playerId))
            {
                return dottRankDetailDic[playerId];
            }

            ZensaRix.Util.Logger.LogWarning(" PlayerId:" + playerId + "  dottDetailInfo not found! ");
            return null;
        }
        Dictionary<string, PlayerDottRankInfo> dottRankDetailDic = new Dictionary<string, PlayerDottRankInfo>();
        /// <summary>
        /// 更新玩家详细信息
        /// </summary>
        /// <param name="detail">Detail.</param>
        public void UpdateDottRankInfo(playerDetailShow detail)
        {
            if (detail == null)
            {
                Logger.LogWarning(" UpdateDottRankInfo playerDetailShow is Null! ");
                return;
            }
            if (dottRankDetailDic == null)
            {
                Logger.LogWarning(" UpdateDottRankInfo dottRankDetailDic is Null!");
                return;
            }
            // An existing player gets a fresh PlayerDottRankInfo rather than an updated one, so
            // anything else set on the previous wrapper is dropped.
            if (dottRankDetailDic.ContainsKey(detail.player_id))
            {
                dottRankDetailDic[detail.player_id] = new PlayerDottRankInfo();
                dottRankDetailDic[detail.player_id].detailShow = detail;
            }
            else
            {
                PlayerDottRankInfo tData = new PlayerDottRankInfo();
                tData.detailShow = detail;
                dottRankDetailDic.Add(detail.player_id, tData);
            }
        }



        public void ReSetDottInfo()
        {
            // Restarting restores the tower hp to 100 and counts one used reset, which
            // EnableReSetDott and GetDottLimitTimes then reflect; buffs are cleared separately by
            // ReSetBuff.
            Logger.LogMsg(" ReSetTowerInfo! ");
            if (tInfo != null && tInfo.gTower != null)
            {
                tInfo.gTower.hp = 100;
            }
            cnt++;
        }

        public void ReSetBuff()
        {
            if (tInfo == null || tInfo.gTower == null)
            {
                Logger.LogWarning("GameAct_Dott tInfo is Null!");
                return;
            }
            // Only the four attack and defence values are zeroed; hp is left as it is.
            tInfo.gTower.ph_atk = 0;
            tInfo.gTower.ph_def = 0;
            tInfo.gTower.mg_atk = 0;
            tInfo.gTower.mg_def = 0;
        }

        /// <summary>
        /// 处理结束后途检数据更新 STCgloryEnd
        /// </summary>
        /// <param name="stc">Stc.</param>
        public void UpdateDottBattleEnd(ZensaRix.NetWork.STCgloryEnd stc)
        {
            // Dead squads are removed while the old forms and card statuses are still in place,
            // and only then does the stage id advance, through the GameActInstance held by
            // LocalUserData.
            TakeDownDeadLegion();
            LocalUserData.GetInstance().GameActInstance.UpdateDottStageId(stc.NewStageID);
        }
        #region 功能详细

        /// <summary>
        /// 获取强化信息
        /// </summary>
        public void GetEnhanceInfo()
        {
        }
        void TakeDownDeadLegion()
        {
            if (dottForms == null || 0 >= dottForms.Count)
            {
                Logger.LogWarning(" no form to Take Down! ");
                return;
            }
            // Slot indexes are collected first and passed to Formula_cs.ChangeLegionInGloryForm
            // with a null role only after the walk, so any change it makes to the forms cannot
            // shift the positions read by GetByIndex.
            List<int> willDown = new List<int>();
            FormListData tTargetData;
            CardBattleStatus tempStatus;
            for (int i = 0, imax = dottForms.Count; i < imax; i++)
            {
                tTargetData = (FormListData)dottForms.GetByIndex(i);
                if (tTargetData == null)
                {
                    Logger.LogWarning(" no fData to dottForms index:" + i.ToString());
                    continue;
                }
                // The slot's card is matched to its battle status in allCards by card list id; a
                // card with no status is left in its slot.
                tempStatus = GetCardDottStatusByCardId(tTargetData.cardListData.id);
                if (tempStatus == null)
                {
                    Logger.LogWarning("GetCardDottStatusByCardId failed with cardListId" +
                                      " :" + tTargetData.cardListData.id.ToString());
                    continue;
                }

                Logger.LogWarning("TakeDownDeadLegion  tempStatus.gForm.hero_hp:" + tempStatus.gForm.hero_hp);
                // A hero hp of 0 or below marks the slot for removal. Example: slots with hero hp
                // 120 and 0 keep the first and take down the second.
                if (0 >= tempStatus.gForm.hero_hp)
                {
                    willDown.Add(tTargetData.formListData.idx);
                }
            }
            for (int i = 0, imax = willDown.Count; i < imax; i++)
            {
                Formula_cs.ChangeLegionInGloryForm(willDown[i], null);
            }
        }

        #endregion

        #endregion
    }

}
