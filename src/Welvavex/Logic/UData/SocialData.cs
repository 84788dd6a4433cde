/*
 * Keeps the client's friend list and pending friend applications in one lazily created shared
 * instance, and sends the friend-related server requests. Server replies are parsed in callbacks
 * handed to SocketClient. Accept and delete replies then edit the two lists through the lookup and
 * removal helpers, while search and recommend replies go straight to the caller's callback.
 * Accepting a request adds whatever entry carAddFriend holds, so FindCurAddPlayerId has to pick
 * that entry from applyingFriend before the accept reply arrives. ShutDown drops the instance, so
 * the next Get starts with empty lists; card suit and rank constants sit alongside.
 */
using System;
using System.Collections.Generic;
using ZensaRix.NetWork;
using ZensaRix.Event;
using ZensaRix.Util;
using SimpleJson;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Db;
using ZensaRix.MLan;

namespace Welvavex.Logic.UData
{
    public class SocialData
    {
        /// <summary>
        /// Single shared instance, created on the first Get and cleared by ShutDown.
        /// </summary>
        private static SocialData dataInstance;
        public List<playerFriend> friend = new List<playerFriend>();
        public List<playerFriend> applyingFriend = new List<playerFriend>();

        public int receivePowerCount = 0;

        /// <summary>
        /// Applying entry picked by FindCurAddPlayerId; AddNewFriend appends this object as it
        /// stands, and nothing here resets it after use.
        /// </summary>
        public playerFriend carAddFriend = null; 

        private int _maxFriend;

        /// <summary>
        /// Set by the first init, so later init calls on the same instance return without clearing
        /// the lists.
        /// </summary>
        private bool b_init;

        private SocialData()
        {
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same one until ShutDown.
        /// </summary>
        public static SocialData Get()
        {
            if (dataInstance == null)
            {
                dataInstance = new SocialData();
            }

            return dataInstance;
        }

        public int maxFriend
        {
            set
            {
                _maxFriend = value;
            }
            get
            {
                return _maxFriend;
            }
        }

        public void init()
        {
            if (b_init == true)
            {
                return;
            }

            b_init = true;

            friend.Clear();
            applyingFriend.Clear();
        }

        public playerFriend getFrindbyId(string id)
        {
            // A null or empty id returns the first friend when there is one; with no friends the
            // loop finds nothing and null is returned.
            if (string.IsNullOrEmpty(id) && friend.Count > 0)
            {
                return friend[0];
            }

            foreach (playerFriend pf in friend)
            {
                if (pf.player_id == id)
                {
                    return pf;
                }
            }
            return null;
        }

        public void deleteFriendById(string id)
        {
            // Only the first matching entry is removed. Returning right after Remove matters,
            // since continuing a foreach over a list changed inside it throws
            // InvalidOperationException.
            foreach (playerFriend pf in friend)
            {
                if (pf.player_id == id)
                {
                    friend.Remove(pf);
                    return;
                }
            }

        }

        public playerFriend getApplyingFrindbyId(string id)
        {
            // Unlike getFrindbyId, only null (not an empty string) falls back to the first
            // applying entry.
            if (id == null && applyingFriend.Count > 0)
            {
                return applyingFriend[0];
            }

            foreach (playerFriend pf in applyingFriend)
            {
                if (pf.player_id == id)
                {
                    return pf;
                }
            }
            return null;
        }

        public void ApplyMovefriend(string id)
        {
            playerFriend pd = null;
            // The whole list is scanned and the last match kept; removal waits until after the
            // loop so the list is not changed while it is being enumerated.
            foreach (playerFriend pf in friend)
            {
                if (pf.player_id == id)
                {
                    pd = pf;
                }
            }

            if (pd != null)
            {
                friend.Remove(pd);
            }
        }
                
        public void AddNewFriend_RemoveFromApplyList(playerFriend pf)
        {
            // The applying entry is removed only when AddFriend accepted pf; a null pf or a
            // duplicate id leaves both lists unchanged.
            if ( AddFriend(pf) == true)
            {
                playerFriend pfriend = null;
                for (int i = 0, icnt = applyingFriend.Count; i < icnt; ++i)
                {
                    if (applyingFriend[i].player_id.Equals(pf.player_id))
                    {
                        pfriend = applyingFriend[i];
                        break;
                    }
                }

                if (pfriend != null)
                {
                    applyingFriend.Remove(pfriend);
                }
            }
        }

        public bool AddFriend(playerFriend pf)
        {
            if (pf == null)
            {
                Logger.Assert(false, " Add Friend data is null!");
                return false;
            }

            // Duplicates are detected by player_id, not by reference, so a different object
            // carrying an existing id is refused.
            for (int i = 0, icnt = friend.Count; i < icnt; ++i)
            {
                if (pf.player_id == friend[i].player_id)
                {
                    Logger.LogWarning(" AddNewFriend duplicate! id:" + pf.player_id);
                    return false;
                }
            }

            friend.Add(pf);

            return true;
        }

        public List<playerFriend> AddNewFriend(string id)
        {
            List<playerFriend> rets = new List<playerFriend>();

            // If id is already a friend, an empty list is returned and nothing is added.
            for (int i = 0, icnt = friend.Count; i < icnt; ++i)
            {
                if (id == friend[i].player_id)
                {
                    Logger.LogWarning(" AddNewFriend duplicate! id:" + id);
                    return rets;
                }
            }

            // carAddFriend is added without comparing its player_id to id; the returned list holds
            // that entry, or nothing when carAddFriend is null.
            if(carAddFriend != null)
            {
                friend.Add(carAddFriend);
                rets.Add(carAddFriend);
            }            

            return rets;
        }

        public void FindCurAddPlayerId(string id)
        {
            // Every entry is checked, so with repeated ids the last match wins; no match leaves
            // carAddFriend at its previous value.
            for (int i = 0; i < applyingFriend.Count; i++)
            {
                if(id == applyingFriend[i].player_id)
                {
                    carAddFriend = applyingFriend[i];
                }
            }
        }

        public void removeFriendFormApplyingList(string id)
        {
            playerFriend pfriend = null;
            foreach (playerFriend pf in applyingFriend)
            {
                if (pf.player_id == id)
                {
                    pfriend = pf;
                    break;
                }
            }

            if (pfriend != null)
            {
                applyingFriend.Remove(pfriend);
            }
        }

        public void acceptFriendRequest(string id)
        {
            CTSacceptFriendRequest p = new CTSacceptFriendRequest();
            p.PlayerId = id;
            SocketClient.ShareInstance().SendMsg(p, jd =>
            {
                STCacceptFriendRequest cp = new STCacceptFriendRequest();

                cp.Parse(jd);
                // On success the entry leaves the applying list first, then AddNewFriend adds
                // carAddFriend, so carAddFriend must already be set: FindCurAddPlayerId can no
                // longer find the id once it is removed. Any other code takes the id out of the
                // friend list and dispatches the code as a "nethint" event.
                if (cp.code == ErrorCode.OK)
                {
                    removeFriendFormApplyingList(id);
                    AddNewFriend(id);
                }
                else
                {
                    ApplyMovefriend(id);
                    EventSystem.Instance().DispatchEvent("nethint", cp.code);
                }
            });
        }
        
        public void ShutDown()
        {
            // Only the static reference is cleared; the next Get builds a new instance with empty
            // lists and b_init false.
            dataInstance = null;
        }
                       
        #region ==================Server====================

        public void deleteFriend(string playerId)
        {
            // The delete request is sent from the delegate handed to the message box, not at once.
            MessageBox.Show(MLangMgr.Inst().GetText(70128), EMsgBoxType.eOkAndCancelBtn, delegate
            {
                CTSdeleteFriend p = new CTSdeleteFriend();
                p.PlayerId = playerId;
                SocketClient.ShareInstance().SendMsg(p, jd =>
                {
                    STCdeleteFriend cp = new STCdeleteFriend();
                    cp.Parse(jd);
                    // The local list changes only after the server reports OK, then
                    // UIEVT_SOCIAL_UPDATAFRIENDLIST is sent so listeners can refresh.
                    if (cp.code == ErrorCode.OK)
                    {
                        deleteFriendById(playerId);
                        IEventFactory.GetInstance().SendEvent(new EventDataBase(UIEvent.UIEVT_SOCIAL_UPDATAFRIENDLIST));
                    }
                    else
                    {
                        EventSystem.Instance().DispatchEvent("nethint", cp.code);
                    }
                });
            });
        }

        public void getFriendByID(CTSgetFriendByID cts, Action<STCgetFriendByID> cb)
        {
            // The reply is parsed and handed to cb whatever its code, so cb must check cp.code
            // itself; the nickname and recommend lookups below work the same way.
            SocketClient.ShareInstance().SendMsg(cts, jd =>
            {
                STCgetFriendByID cp = new STCgetFriendByID();
                cp.Parse(jd);
                cb(cp);
            });
        }

        public void getFriendByNickname(string nickname, Action<STCgetFriendByNickname> cb)
        {
            CTSgetFriendByNickname cts = new CTSgetFriendByNickname();
            cts.PlayerName = nickname;
            SocketClient.ShareInstance().SendMsg(cts, jd =>
            {
                STCgetFriendByNickname cp = new STCgetFriendByNickname();
                cp.Parse(jd);
                cb(cp);
            });
        }
        
        public void recommendFriends(CTSrecommendFriends cts, Action<STCrecommendFriends> cb)
        {
            SocketClient.ShareInstance().SendMsg(cts, jd =>
            {
                STCrecommendFriends cp = new STCrecommendFriends();
                cp.Parse(jd);
                cb(cp);
            });
        }

        public void refuseFriend(string playerID)
        {
            CTSrefuseFriendRequest p = new CTSrefuseFriendRequest();
            p.PlayerId = playerID;
            // The reply is parsed but not acted on, and applyingFriend is not changed by this
            // method.
            SocketClient.ShareInstance().SendMsg(p, jd =>
            {
                STCrefuseFriendRequest cp = new STCrefuseFriendRequest();
                cp.Parse(jd);
            });
        }
        #endregion
    }

    public class PokerCardData
    {
        public PokerCardData()
        {

        }

        /// <summary>
        /// Suits are numbered 1 to 4, with spades highest.
        /// </summary>
        public static int CARD_SPADES = 4; //黑桃
        public static int CARD_HEART = 3; // 红桃
        public static int CARD_CLUB = 2; //梅花
        public static int CARD_DIAMOND = 1; // 方块
        /// <summary>
        /// Ace is 14, one above king, so ranks compare numerically with ace high; ranks 2 to 4
        /// share values with the suit constants, so a suit value and a rank value must not be
        /// compared with each other.
        /// </summary>
        public static int CARD_A = 14;
        public static int CARD_2 = 2;
        public static int CARD_3 = 3;
        public static int CARD_4 = 4;
        public static int CARD_5 = 5;
        public static int CARD_6 = 6;
        public static int CARD_7 = 7;
        public static int CARD_8 = 8;
        public static int CARD_9 = 9;
        public static int CARD_10 = 10;
        public static int CARD_J = 11;
        public static int CARD_Q = 12;
        public static int CARD_K = 13;

    }
}
