/*
 * Builds a ranking list from LocalUserData.ranklist, one grid row per entry, and opens a player's
 * details when a row raises the rank-pop event. The row prefab, the data source, the refresh and
 * the row fill are virtual, so a subclass can reuse this flow with other data. Rows are added from
 * the last entry back to the first, and the camera is centered afterwards. The detail request and
 * closing work like the same handlers in ChallengeRecord.
 */
using System.Collections;
using UnityEngine;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.NetWork;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame
{
    //通天塔的每个排名的信息
    public class RankData : GridContentUserData
    {
        public string playerID;
        public string playerName;
        public string force;
        public string rank;
        public int playerRoleId;

        public string mr;
        public int level;
        /// <summary>
        /// Kept as text but parsed with int.Parse when the row is filled, so it must hold a whole
        /// number.
        /// </summary>
        public string vip;
    }
    //通天塔的排名列表
    public class RankFrame : ListFrameBase
    {

        public RankFrame(int id) : base(id) { }
        /// <summary>
        /// A subclass can override this to use another row prefab with the same fill logic, as long
        /// as that prefab has the same child paths.
        /// </summary>
        protected virtual string rankListItemPrefab { get { return "UI/Prefab/Layer_Background/Rank/RankingListInfo.prefab"; } }
        public override void OnInitOnce()
        {
            framePrefabFile = "UI/Prefab/Layer_Background/Rank/RankingList.prefab";
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();
            //注册事件
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eFormRankClose] += CloseRankFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eRankShowPop] += RankShowPopFrame;
            //刷新界面
            ReFreshRankList();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eFormRankClose] -= CloseRankFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eRankShowPop] -= RankShowPopFrame;
        }

        /// <summary>
        /// Each call asks GetRankListData for a list again and casts the element, so an override of
        /// GetRankListData must return ArenaListRe items.
        /// </summary>
        protected ArenaListRe GetDataPath(int itme) { return (ArenaListRe)GetRankListData()[itme]; }
        /// <summary>
        /// Wraps ranklist in a new ArrayList on every call.
        /// </summary>
        protected virtual ArrayList GetRankListData() { return new ArrayList(LocalUserData.GetInstance().ranklist); }
        
        //刷新界面
        protected virtual void ReFreshRankList()
        {
            // The grid is cleared first, so a refresh replaces the rows instead of adding to them.
            ClearGrid();

            // Walks from the last index down to 0; with 3 entries, rows are added for entries 2, 1
            // and 0 in that order.
            for (int i = GetRankListData().Count - 1; 0 <= i; i--)
            {
                RankData data = new RankData();
                data.force = GetDataPath(i).m_playerArenaRank.force;
                data.level = GetDataPath(i).m_playerArenaRank.level;
                data.playerID = GetDataPath(i).m_playerArenaRank.playerID;
                data.playerName = GetDataPath(i).m_playerArenaRank.playerName;
                data.rank = GetDataPath(i).m_playerArenaRank.rank;
                data.mr = GetDataPath(i).m_playerArenaRank.mr;
                data.vip = GetDataPath(i).m_playerArenaRank.vip;
                // The shown card's id is looked up in the card table, and its hero id is kept for
                // the row icon.
                data.playerRoleId = Formula_cs.GetAllCardsInfoById(GetDataPath(i).m_playerArenaRank.show_card_id).hero_id;
                AddItem(rankListItemPrefab, data, OnReFreshRankItem, true);
            }

            CenterListerCamera();
        }
        //刷新界面
        protected virtual void OnReFreshRankItem(GridContentUserData userData, GameObject itemGo)
        {
            RankData data = (RankData)userData;

            (itemGo.transform.FindChild("name")
                .GetComponent(typeof(UILabel)) as UILabel).text = data.playerName;

            itemGo.transform.FindChild("rank").GetComponent<UILabel>().text = data.rank;
            // When pressed, this player id becomes the command passed to RankShowPopFrame.
            itemGo.GetComponent<BtnMonoHandler>().EventMsg = data.playerID.ToString();
            itemGo.transform.FindChild("Pro2/pro").GetComponent<UILabel>().text = data.force;
            // The sprite name is the role's icon name followed by "_L".
            itemGo.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = Formula_cs.GetRoleInfo(data.playerRoleId).icon_name + "_L";
            // For example, a vip of "3" shows the Pro1 block with "3", while "0" hides the block.
            if (0 < int.Parse(data.vip))
            {
                itemGo.transform.FindChild("Pro1").gameObject.SetActive(true);
                itemGo.transform.FindChild("Pro1/pro").GetComponent<UILabel>().text = data.vip;
            }
            else
            {
                itemGo.transform.FindChild("Pro1").gameObject.SetActive(false);
            }

            (itemGo.transform.parent.parent.GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }
        //弹出详细信息的框
        protected virtual void RankShowPopFrame(GameObject btnGo, Object obj, string command)
        {
            // Asks the server about the pressed player; on ErrorCode.OK it stores the info and
            // opens the detail frame modally, otherwise it dispatches a "nethint" event with the
            // code.
            CTSgetTargetInfo temp = new CTSgetTargetInfo();
            temp.TargetID = command;
            SocketClient.ShareInstance().SendMsg(temp, delegate(JsonObject jd)
            {
                STCgetTargetInfo temp2 = new STCgetTargetInfo();
                temp2.Parse(jd);
                if (temp2.code == ErrorCode.OK)
                {
                    Welvavex.Logic.UData.LocalUserData.GetInstance().SetRankInfo(temp2.Info);
                    ZensaRix.UI.GUIFrameMgrFactory.GetInstance().ShowModal((int)ZensaRix.UI.GUIFrameID.eArenaDetailed, null);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", temp2.code);
                }
            });
        }
        //返回
        public void CloseRankFrame(GameObject btnGo, Object obj, string command)
        {
            // The arena frame is fetched with an as cast and used directly, so it must exist; its
            // independentControl is cleared before going back.
            ArenaFrame temp = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eArenaFrame) as ArenaFrame;
            temp.independentControl = false;

            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        //android 返回键
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            CloseRankFrame(null, null, string.Empty);
        }
    }

}
