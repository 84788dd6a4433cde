/*
 * Shows a ranking list for this activity. ReFreshRankList fetches ranks from the server only when
 * GameActInstance holds none, then ShowList copies them once into rankList and adds one grid item
 * per entry, each filled by OnReFreshRankItem. Clicking an item sends its rank back through
 * RankShowPopFrame, which requests that player's details and opens them in a modal pop-up.
 */
using ZensaRix.NetWork;
using Welvavex.Logic.UData;
using ZensaRix.UI;
using UnityEngine;

using System.Collections;
using ZensaRix.Event;
using Welvavex.Logic.NetWork;
using ZensaRix.Util;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Grid item payload carrying one rank entry for OnReFreshRankItem.
	/// </summary>
	public class GloryRank : GridContentUserData
	{
		public rankInfo info; 
	}

    public class DottRankFrame : RankFrame
    {
		/// <summary>
		/// Built once from the rank dictionary's values and then reused; nothing in this class
		/// rebuilds it.
		/// </summary>
		ArrayList rankList ;

		protected override string rankListItemPrefab
        {
            get
            {
                return "UI/Prefab/Layer_Background/Rank/GuardRankingListInfo.prefab";
            }
        }

#region default frame impl
        public DottRankFrame(int id)
            : base(id)
        {
        }

        


        public override bool IsCustomOpenCloseAnimation()
        {
            return true;
        }
#endregion 

#region rank list

        /// <summary>
        /// Copies the values on the first call only, so later changes to GetDottRank are not seen
        /// by this instance.
        /// </summary>
        protected override ArrayList GetRankListData()
        {
			if(rankList==null)
			{
				rankList = new ArrayList( LocalUserData.GetInstance().GameActInstance.GetDottRank().Values );
			}
            return rankList;
        }


        /// <summary>
        /// Maps a zero-based position to its entry; positions outside 0 to Count-1 return null, for
        /// example Count 10 and rank 10 give null.
        /// </summary>
        private rankInfo GetRankInfoByRank(int rank)
        {
			if(rankList == null)
			{
				GetRankListData();
			}

			if( rankList == null )
			{
				ZensaRix.Util.Logger.LogWarning(" DataError! rank List is Null! ");
			}

            if (rank < 0 || rank >= rankList.Count)
            {
                return null;
            }
            return (rankInfo)rankList[rank];
		}


        protected override void ReFreshRankList()
        {
            // The server is asked only when the cached rank dictionary is null or empty; a reply
            // other than OK is raised as a "nethint" event and the list is not shown.
            if (null == LocalUserData.GetInstance().GameActInstance.GetDottRank()||0 >= LocalUserData.GetInstance().GameActInstance.GetDottRank().Count)
            {
                Logger.LogMsg(" Get DottRank! ");
                CTSgetGloryRankList cts = new CTSgetGloryRankList();
                IGameNetFactory.GetInstance().SendMsg(cts, (jo) =>
                {
                    STCgetGloryRankList scts = new STCgetGloryRankList();
                    scts.Parse(jo);
                    if (scts.code == ErrorCode.OK)
                    {
                        LocalUserData.GetInstance().GameActInstance.UpdateRankList(scts.Ranks);
                        ShowList();
                    }
                    else
                    {
                        ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", scts.code);
                    }
                });
            }
            else
            {
                ShowList();
            }
        }

        private void ShowList()
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                Logger.LogMsg(" DottRankFrame Root is null! ");
                return;
            }
            // With no entries the DontHave node is shown and the grid is not cleared.
            if (GetRankListData().Count == 0)
            {
                GameObject item = root.transform.FindChild("Window/DontHave").gameObject;
                item.SetActive(true);
                return;
            }

            ClearGrid();
			for (int i = 0;i<GetRankListData().Count; i++) 
            {
				GloryRank data = new GloryRank();
                data.info = GetRankInfoByRank(i);
	
                AddItem(rankListItemPrefab, data, OnReFreshRankItem);
            }

            CenterListerCamera();
        }

        protected override void RankShowPopFrame(GameObject btnGo, Object obj, string command)
        {
            // The payload is the entry's 1-based rank from OnReFreshRankItem, so "3" reads
            // rankList[2]. The reply's details are stored in GameActInstance before the pop-up
            // gets the player id and rank and is shown modally.
            int rank = -1;
            int.TryParse(command, out rank);
            if (rank == -1)
            {
                Logger.LogWarning("rankShowPopFrame command Parse failed!! command:" + command);
                return;
            }
            rankInfo info = GetRankInfoByRank(rank - 1);
            CTSgetTargetDetailInfo cts = new CTSgetTargetDetailInfo();
            cts.TargetID = info.player_id;
            SocketClient.ShareInstance().SendMsg(cts, (JsonObject jd) =>
            {
                STCgetTargetDetailInfo scts = new STCgetTargetDetailInfo();
                scts.Parse(jd);
                if (scts.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().GameActInstance.UpdateDottRankInfo(scts.DetailInfo);
                    TargetPlayerDetailedPop pop = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTargetDetailDetailed) as TargetPlayerDetailedPop;
                    pop.playerId = cts.TargetID;
                    pop.playerRank = info.rank.ToString();
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eTargetDetailDetailed);
                }
                else
                {
                    ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", scts.code);
                }
            });
        }

        protected override void OnReFreshRankItem(GridContentUserData userData, GameObject itemGo)
        {
            GloryRank glory = (GloryRank)userData;
            rankInfo info = glory.info;

            // The player's own entry is overwritten with the local name, level and show force for
            // FormationType.eMax, so that row shows current values rather than the server's copy.
            if (info.player_id == LocalUserData.GetInstance().playerId)
            {
                info.player_name = LocalUserData.GetInstance().userListData.user_name;
                info.level = LocalUserData.GetInstance().userListData.level;
                info.show_force = LocalUserData.GetInstance().GetPlayerShowForce(FormationType.eMax);            
            }

            UICommonUtil.SetCompValue("name", info.player_name, itemGo, "UILabel");
            UICommonUtil.SetCompValue("rank", info.rank, itemGo, "UILabel");
            UICommonUtil.SetCompValue("num", info.arg1, itemGo, "UILabel");
            UICommonUtil.SetCompValue("level", info.level, itemGo, "UILabel");

            // The head icon is set only when the card row is found; otherwise a warning is logged
            // and the icon is left as it was.
            ZensaRix.Db.all_cards_info.all_cards_info_data info_card = Formula_cs.GetAllCardsInfoByIdFromDB(info.show_card_id);
            if (info_card != null)
            {
                UICommonUtil.SetCompValue("Icon", UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(info_card.hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge), itemGo, "UITextureWrap");
            }
            else
            {
                Logger.LogWarning("not found all_card_info for card_id:" + info.show_card_id);
            }


            BtnMonoHandler btn = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            // Stores the rank as the click payload for RankShowPopFrame.
            btn.EventMsg = info.rank.ToString();

            // The item sits two levels below the UIGrid; repositioning after each item keeps the
            // layout in step as rows are added.
            UIGrid uiGrid = itemGo.transform.parent.parent.GetComponent(typeof(UIGrid)) as UIGrid;
            uiGrid.Reposition();
        }
#endregion
    }
}
