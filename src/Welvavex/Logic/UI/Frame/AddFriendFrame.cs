/*
 * Runs the add-friend tab: it shows the player's own id and friend count, lists recommended
 * players, and searches by id or nickname. The recommendFriend list is the shared state. The
 * recommendation reply and both searches replace it, a successful friend request removes one
 * entry, and each change calls ReFreshFriend to rebuild the grid from it. OnActive binds the three
 * buttons, then ReFresh requests recommendations. OnDeactive empties the list.
 */
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.MonoHandler;
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class AddFriendFrame : ListFrameBase, TabContentFrameBase
    {
        protected ZensaRix.Res.AssetRef assetRef;
        /// <summary>
        /// 该界面所在的横向多界面Frame。
        /// </summary>
        protected TabWidgets tabWidget;
        /// <summary>
        /// Card counter: reset to 1 on each rebuild and incremented per card, so each card's
        /// EventMsg holds its position.
        /// </summary>
        private int page = 1;
        /// <summary>
        /// Replaced by reference when recommendations arrive and changed in place by searches and
        /// friend requests.
        /// </summary>
        private List<playerFriend> recommendFriend = new List<playerFriend>();

        public AddFriendFrame(int id)
            : base(id)
        {

        }

        public override void OnInitOnce()
        {
            framePrefabFile = @"UI/Prefab/Layer_Background/Social/AddFriend.prefab";
            base.OnInitOnce();
        }
        public override void OnActive()
        {
            base.OnActive();
            // Buttons are bound on every activation; buindBtnHandle adds a handler component only
            // when one is missing.
            initLogic();

            ReFresh();
        }
        public override void OnDeactive()
        {
            // Cleared on close; the next activation's ReFresh requests a fresh list.
            recommendFriend.Clear();
            base.OnDeactive();
        }

        public void SetTabBaseFrame(GUIFrame frame)
        {

        }

        public void ReFresh()
        {
            // The tab container is refreshed only when SetWidget has supplied one.
            if (tabWidget != null)
            {
                tabWidget.ReFreshSomething();
            }

            GetRoot().transform.FindChild("left/id").gameObject.GetComponent<UILabel>().text = LocalUserData.GetInstance().userid;
            // Shows how many friends SocialData currently holds.
            GetRoot().transform.FindChild("left/num").gameObject.GetComponent<UILabel>().text = SocialData.Get().friend.Count.ToString();

            // Passes null because this is the same handler the refresh button calls with its
            // command.
            recommendFriends(null);
        }

        public void SetWidget(TabWidgets aWidget)
        {
            this.tabWidget = aWidget;
        }

        private void initLogic()
        {
            buindBtnHandle(GetRoot().transform.FindChild("left/IDButton").gameObject, new UI.MonoHandler.EventDelegate(OnFindFriendByID));
            buindBtnHandle(GetRoot().transform.FindChild("left/NameButton").gameObject, new UI.MonoHandler.EventDelegate(OnFindFriendByNickName));
            buindBtnHandle(GetRoot().transform.FindChild("right/Button").gameObject, new UI.MonoHandler.EventDelegate(recommendFriends));
        }

        private void ReFreshFriend()
        {
            // Clearing the grid and resetting page restarts card numbering at 1.
            ClearGrid();
            page = 1;

            foreach (playerFriend friend in recommendFriend)
            {
                // One card per list entry, filled by OnReFreshFriend; an empty list leaves the
                // grid empty.
                AddItem("UI/Prefab/Layer_Background/Social/FindFriend.prefab", friend, OnReFreshFriend, true);
            }
            CenterListerCamera();
        }

        /// <summary>
        /// card prefab: FindFriend.prefab
        /// </summary>
        /// <param name="userData"></param>
        /// <param name="card"></param>
        void OnReFreshFriend(GridContentUserData userData, GameObject card)
        {
            playerFriend friend = userData as playerFriend;

            // Post-increment gives the first card "1" and the second "2".
            card.GetComponent<BtnMonoHandler>().EventMsg = "" + page++;
            card.GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eApplyForFriendShip;

            // The player id becomes the button's EventMsg, which addFriend then receives as its
            // command.
            buindBtnHandle(card.transform.FindChild("Button").gameObject,
                          new UI.MonoHandler.EventDelegate(addFriend), friend.player_id);
            card.transform.FindChild("fight/fight_text").gameObject.GetComponent<UILabel>().text
                                                                  = friend.show_force.ToString();
            card.transform.FindChild("level").gameObject.GetComponent<UILabel>().text = "Lv." + friend.level;
            card.transform.FindChild("name").gameObject.GetComponent<UILabel>().text = friend.player_name;
            // The sprite name is the role's icon name plus "_L"; an icon_name of "abc" gives
            // "abc_L".
            card.transform.Find("Friend_Icon/Army_Icon").GetComponent<UISprite>().spriteName
                                                         = Formula_cs.GetRoleInfo(
                                                               friend.show_hero_id).icon_name + "_L";
            (card.transform.parent.parent.GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }

        /// <summary>
        /// -- bind click callback
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="cb"></param>
        /// <param name="EventMsg">if not will be "".</param>
        private void buindBtnHandle(GameObject btn, UI.MonoHandler.EventDelegate cb,string EventMsg="")
        {
            BtnMonoHandler Btn = null;
            // An existing handler is reused; its EventMsg is overwritten on each call and the
            // callback is attached again.
            if (null == (Btn = btn.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler))
            {
                Btn = btn.AddComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            }

            Btn.EventMsg = EventMsg;
            Btn.Attach(cb);
        }

        /// <summary>
        /// -- start search by ID
        /// </summary>
        /// <param name="command"></param>
        private void OnFindFriendByID(string command)
        {
            UILabel idText = GetRoot().transform.FindChild("left/InputName/Label").gameObject.GetComponent<UILabel>();
            // Text under "left/InputName/Label" shorter than 10 characters is rejected with a tips
            // message before any request is sent.
            if (idText.text.Length < 10)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(70283),
                    EMsgBoxType.eTips);
                return;
            }

            int Id = -1;
            int.TryParse(idText.text, out Id);
            if (Id == -1)
            {
                MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists),
                EMsgBoxType.eTips);
                return;
            }

            try
            {
                CTSgetFriendByID getFriendByID = new CTSgetFriendByID();
                // The request carries the trimmed text, not the parsed number.
                getFriendByID.UserId = idText.text.Trim();

                SocketClient.ShareInstance().SendMsg(getFriendByID, (jd) =>
                {
                    STCgetFriendByID getFriendByIDSTC = new STCgetFriendByID();
                    getFriendByIDSTC.Parse(jd);

                    if (getFriendByIDSTC.code == ErrorCode.OK)
                    {
                        // On success the list becomes the single player found, or stays empty when
                        // the reply has no friend.
                        recommendFriend.Clear();
                        if (getFriendByIDSTC.Friend != null)
                        {
                            recommendFriend.Add(getFriendByIDSTC.Friend);
                        }
                        
                        ReFreshFriend();
                    }
                    else
                    {
                        MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists),
                        EMsgBoxType.eTips);
                    }
                });
            }
            catch
            {
                // An exception raised while building or sending the request shows the
                // player-not-exists message.
                MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists),
                EMsgBoxType.eTips);
            }
        }

        /// <summary>
        /// -- start search by NickName
        /// </summary>
        /// <param name="command"></param>
        private void OnFindFriendByNickName(string command)
        {
            // The nickname is read from "left/InputID/Label".
            UILabel nameLabel = GetRoot().transform.FindChild("left/InputID/Label").gameObject.GetComponent(typeof(UILabel)) as UILabel;
            string nickName = nameLabel.text;
            Logger.LogWarning(" AddFriend OnFindFriendByNickName nickName : " + nickName);

            // An empty nickname shows the not-exists message without sending a request.
            if (nickName.Length>0)
            {
                SocialData.Get().getFriendByNickname(nickName, (stc) =>
                {
                    if (stc.code == ErrorCode.OK)
                    {
                        recommendFriend.Clear();
                        if (stc.Friend != null)
                        {
                            recommendFriend.Add(stc.Friend);
                        }

                        ReFreshFriend();
                    }
                    else
                    {
                        MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists),
                        EMsgBoxType.eTips);
                    }
                });
            }
            else
            {
                MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists),
                EMsgBoxType.eTips);
            }
        }

        private void recommendFriends(string command)
        {
            CTSrecommendFriends msg = new CTSrecommendFriends();
            SocialData.Get().recommendFriends(msg, (stc) =>
            {
                if (stc.code == ErrorCode.OK)
                {
                    // On failure the old list and grid are left as they were.
                    recommendFriend = stc.Friends;
                    ReFreshFriend();
                }
            });
        }

        /// <summary>
        /// Command is playerid
        /// </summary>
        /// <param name="command"></param>
        private void addFriend(string command)
        {
            CTSapply4Friend msg = new CTSapply4Friend();
            msg.PlayerId = command;
            SocketClient.ShareInstance().SendMsg(msg, (jd) =>
            {
                STCapply4Friend stc = new STCapply4Friend();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    playerFriend aFriend = null;
                    // The first entry with a matching player id is removed, so the requested
                    // player disappears when the grid is rebuilt.
                    foreach (playerFriend friend in recommendFriend)
                    {
                        if (friend.player_id.Equals(command))
                        {
                            aFriend = friend;
                            break;
                        }
                    }
                    if (aFriend != null)
                    {
                        recommendFriend.Remove(aFriend);
                    }
                    ReFreshFriend();
                    MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eFriendApplySuccess),
                        EMsgBoxType.eTips);
                }
                else if (stc.code == ErrorCode.FRIEND_CANNOT_ADD_SELF)
                {
                    MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eCannotAddSelf),
                        EMsgBoxType.eTips);
                }
                else if (stc.code == ErrorCode.FRIEND_ALREADY_APPLIED)
                {
                    MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eAlreadyApplied),
                        EMsgBoxType.eTips);
                }
                else if (stc.code == ErrorCode.FRIEND_ALREADY_BE_FRIENDS)
                {
                    MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eFriendAlreadyBeFriends),
                        EMsgBoxType.eTips);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stc.code);
                }
            });
        }

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();

            // Back also closes the social tab container that holds this tab.
            SocialCommonTabFrame tabFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSocialCommonFrame) as SocialCommonTabFrame;
            tabFrame.CloseByAndroidBackBtn();
        }
    }
}
