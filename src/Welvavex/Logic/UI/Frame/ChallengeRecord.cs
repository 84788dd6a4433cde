/*
 * Lists the player's arena challenge history as grid rows and can open an opponent's details. On
 * activation it subscribes to close and rank-pop events, then builds one RecordData per entry of
 * LocalUserData.arenaRecorlist. Each row is added with OnReFreshShopItem as the callback that
 * fills its widgets. Every row carries its target id as its button message, and the rank-pop
 * handler sends that id to the server. A good reply is stored in LocalUserData and the detail
 * frame opens modally; an error code is dispatched as a "nethint" event. Closing clears the arena
 * frame's independentControl flag and goes back one frame.
 */
using UnityEngine;
using ZensaRix.Event;
using Welvavex.Logic.UData;
using ZensaRix.NetWork;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Holds a copy of one arena history entry, plus the hero id of its shown card, for the row
    /// callback.
    /// </summary>
    public class RecordData : GridContentUserData
    {
        public string targetID;
        public int type;

        /// <summary>
        /// 1 is drawn as a win; any other value is drawn as a loss.
        /// </summary>
        public int result;

        /// <summary>
        /// Turned into display text by UICommonUtil.GetUnixTimeStamp.
        /// </summary>
        public int endTime;

        /// <summary>
        /// Only values above 0 get the rank number; zero or below hides both arrows.
        /// </summary>
        public int rankChange;

        public string targetName;
        //挑战宝物
        public string showCardID;

        public int playerRoleId;
    }

    public class ChallengeRecord : ListFrameBase
    {
        public ChallengeRecord(int id) : base(id) { }

        public override void OnInitOnce()
        {
            framePrefabFile = "UI/Prefab/Layer_Background/ArenaBattleList/ArenaBattleList.prefab";
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Both handlers are removed in OnDeactive under the same event ids.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eArenaRecordClose] += FormBack;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eRankShowPop] += RankShowPopFrame;
            RefreshTeam();
            CenterListerCamera();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eArenaRecordClose] -= FormBack;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eRankShowPop] -= RankShowPopFrame;
        }

        public void AddCardSoul(string itemPrefabFile, GridContentUserData aData, UIGridContent.RefreshContentCallback callbacktion)
        {
            base.AddItem(itemPrefabFile, aData, callbacktion, false);
        }

        /// <summary>
        /// Indexes arenaRecorlist directly, so id must lie within 0 to Count-1.
        /// </summary>
        arenaHistory GetArenaHistory(int id)
        {
            return LocalUserData.GetInstance().arenaRecorlist[id].arenahistory;
        }

        public void RankShowPopFrame(GameObject btnGo, Object obj, string command)
        {
            CTSgetTargetInfo temp = new CTSgetTargetInfo();
            temp.TargetID = command;
            // The reply is handled in this callback once it arrives; only ErrorCode.OK updates the
            // rank info and opens the detail frame.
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

        private void RefreshTeam()
        {
            // Without a root, the prefab is not there yet and no rows are built.
            if (GetRoot() == null)
            {
                return;
            }

            // An empty history shows the "DontHave" placeholder and adds no rows.
            if (LocalUserData.GetInstance().arenaRecorlist.Count == 0)
            {
                GetRoot().transform.FindChild("Window/DontHave").gameObject.SetActive(true);
                return;
            }
            else
            {
                GetRoot().transform.FindChild("Window/DontHave").gameObject.SetActive(false);
            }

            for (int i = 0; i < LocalUserData.GetInstance().arenaRecorlist.Count; i++)
            {
                RecordData data = new RecordData();
                data.endTime = GetArenaHistory(i).endTime;
                data.rankChange = GetArenaHistory(i).rankChange;
                data.result = GetArenaHistory(i).result;
                data.showCardID = GetArenaHistory(i).showCardID;
                data.targetID = GetArenaHistory(i).targetID;
                data.targetName = GetArenaHistory(i).targetName;
                data.type = GetArenaHistory(i).type;

                // The card id text, such as "1203", becomes 1203 and is looked up in the card
                // table; the row then shows that card's hero head icon.
                data.playerRoleId = Formula_cs.GetAllCardsInfoById(int.Parse(data.showCardID)).hero_id;

                AddCardSoul("UI/Prefab/Layer_Background/ArenaBattleList/ArenaBattleListInfo.prefab", data, OnReFreshShopItem);
            }
        }

        public void OnReFreshShopItem(GridContentUserData userData, GameObject itemGo)
        {
            Transform t = itemGo.transform;

            RecordData data = (RecordData)userData;

            // When pressed, the button message becomes the command passed to RankShowPopFrame,
            // which sends it as the TargetID.
            itemGo.GetComponent<BtnMonoHandler>().EventMsg = data.targetID;
            t.FindChild("name").GetComponent<UILabel>().text = data.targetName;

            t.FindChild("Icon").GetComponent<UITextureWrap>().textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(data.playerRoleId).icon_name, UtilForFrame.EHeadIconSize.eLarge);
            string flomat = UICommonUtil.GetUnixTimeStamp(data.endTime);
            t.FindChild("time").GetComponent<UILabel>().text = flomat;


            // The win or loss widgets are hidden by result first, then the arrows by rankChange.
            // For example, result 1 with rankChange 3 keeps the win arrow and shows "3"; result 1
            // with rankChange 0 hides both arrows and leaves the rank label as it was.
            if (data.result == 1)
            {
                t.FindChild("background/lose").gameObject.SetActive(false);
                t.FindChild("background/lose_arrow").gameObject.SetActive(false);
                t.FindChild("lose_txt").gameObject.SetActive(false);
            }
            else
            {
                t.FindChild("background/win").gameObject.SetActive(false);
                t.FindChild("background/win_arrow").gameObject.SetActive(false);
                t.FindChild("win_txt").gameObject.SetActive(false);
            }

            if (0 >= data.rankChange)
            {
                t.FindChild("background/lose_arrow").gameObject.SetActive(false);
                t.FindChild("background/win_arrow").gameObject.SetActive(false);
            }
            else
            {
                t.FindChild("rank").GetComponent<UILabel>().text = data.rankChange.ToString();
            }


            (t.parent.parent.GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }

        //返回
        public void FormBack(GameObject go, Object obj, string command)
        {
            ArenaFrame temp = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eArenaFrame) as ArenaFrame;
            // The arena frame is fetched with an as cast and used directly, so it must exist when
            // this frame closes.
            temp.independentControl = false;

            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        //android 返回键
        public override void CloseByAndroidBackBtn()
        {
            // The Android back key runs the base handling and then the same path as the close
            // button.
            base.CloseByAndroidBackBtn();
            FormBack(null, null, string.Empty);
        }
    }
}
