/*
 * Shows a social tab listing friends whose energy entries the server returned, with a button on
 * each card and one "accept all" button. Activation subscribes to the give-power button event,
 * asks the server for the energy list, rebuilds the grid with one card per friend, and switches
 * the right panel between the list and an empty-state tip. The recieve and send counters are
 * shared by both accept handlers. Those handlers decrement the counters locally, clamp them at
 * zero and write them back to the two left labels without fetching the list again. Deactivation
 * removes the event subscription.
 */
using System;
using System.Collections.Generic;
using Welvavex.Logic.UI;
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.UI;

using Welvavex.Logic.UData;
using ZensaRix.NetWork;
using SimpleJson;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using ZensaRix.MLan;


namespace Welvavex.Logic.UI.Frame
{
	public class SocialPowerFrame : ListFrameBase,TabContentFrameBase 
	{
		string Scroll_Prefab = "UI/Prefab/Layer_Background/Social/FriendRootScrollPower.prefab";
		/// <summary>
		/// Prefab used for each friend card added to the grid in OnShow.
		/// </summary>
		string Friend_Prefab = "UI/Prefab/Layer_Background/Social/FindFriendpower.prefab";

        private GameObject background;
        private GameObject scroll;
		protected TabWidgets tabWidget;
        /// <summary>
        /// Both counters come from the list reply and are never left below zero. A click is refused
        /// while recieve is zero.
        /// </summary>
        private int recieve;
        private int send;
        /// <summary>
        /// Friends currently shown in the grid. It is replaced on each list reply and shrunk as
        /// entries are accepted.
        /// </summary>
        private List<playerFriend> recommendFriend = new List<playerFriend>();
        /// <summary>
        /// Maps player_id to its card. OnReFresh fills it and OnShow clears it. Both accept
        /// handlers read it with the indexer, so a card must already have been refreshed for that
        /// id.
        /// </summary>
        public Dictionary<string, GameObject> gameObjectsDic = new Dictionary<string, GameObject>();
		public SocialPowerFrame(int id) : base(id)
        {

		}

        private void OnLoadUIFinished(string name,AssetRef asset)
        {
            GameObject card = InstantiateFrame(asset.Asset);
            asset.AddRef();

            SetRoot(card);
        }

        /// <summary>
        /// updata is asynchronous, so ReFresh runs first with whatever SocialData already holds.
        /// The grid fills when the reply arrives.
        /// </summary>
        public override void OnActive()
        {
            //get data
            base.OnActive();
            // Matched by the removal in OnDeactive. Without that, each reactivation would attach
            // OnGivePowerToFriend once more.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGivePowerToFriend] += OnGivePowerToFriend;
            updata();
            ReFresh();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGivePowerToFriend] -= OnGivePowerToFriend;
        }

		public override void OnRelease ()
		{
			if (scroll != null) {
				GameObject.Destroy (scroll);
			}
			base.OnRelease ();
		}

        public override void OnInitOnce()
        {
			// Assigned before the base call so the prefab path is already set when the base
			// initialisation runs.
			framePrefabFile = "UI/Prefab/Layer_Background/Social/socialprower.prefab";
            base.OnInitOnce();
        }

        /// <summary>
        /// Rebuilds the grid from recommendFriend. The dictionary is cleared first because the old
        /// cards go away with ClearGrid. OnReFresh is passed as the per-card fill callback.
        /// </summary>
        private void OnShow()
        {
			
            gameObjectsDic.Clear();
            ClearGrid();

			foreach (var item in recommendFriend) 
			{
                PowerData powerData = new PowerData();
				powerData.friend = item;
                AddItem(Friend_Prefab, powerData,OnReFresh, true);
			}
	
		    CenterListerCamera();
        }

        /// <summary>
        /// Fills one card from its PowerData. The "gotit" label starts hidden. The give button is
        /// given the event id and the friend's player_id as EventMsg, so a click reaches
        /// OnGivePowerToFriend with that id as command. Its caption uses text 910105 when gift is 0
        /// and 910351 otherwise.
        /// </summary>
        public void OnReFresh(GridContentUserData userData, GameObject card)
        {

            PowerData powerData = (PowerData)userData;

            card.transform.FindChild("level").gameObject.GetComponent<UILabel>().text = "Lv." + powerData.friend.level.ToString();

            card.transform.FindChild("name").gameObject.GetComponent<UILabel>().text = powerData.friend.player_name;
            card.transform.FindChild("content").gameObject.GetComponent<UILabel>().text = powerData.friend.self_status;

            	//头像
            	var icon = card.transform.Find("Friend_Icon/Army_Icon").GetComponent("UITextureWrap") as UITextureWrap;
				string icon_heroe =Formula_cs.GetRoleInfo (powerData.friend.show_hero_id).icon_name;
            	icon.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar (icon_heroe, UtilForFrame.EHeadIconSize.eLarge);


                card.transform.FindChild("gotit").gameObject.GetComponent<UILabel>().enabled = false;

            BtnMonoHandler giveBtnHandler = card.transform.FindChild("GiveButton").GetComponent<BtnMonoHandler>();
            giveBtnHandler.eventID = GUIFrameEventID.eGivePowerToFriend;
            giveBtnHandler.EventMsg = powerData.friend.player_id;
            card.transform.FindChild("GiveButton/rns").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(powerData.friend.gift == 0 ? 910105 : 910351);
            // Only the first card refreshed for an id is kept, so a duplicate id in the list does
            // not throw.
            if (!gameObjectsDic.ContainsKey(powerData.friend.player_id))
            {
                gameObjectsDic.Add(powerData.friend.player_id, card);
            }
           
        }
        /// <summary>
        /// Looks up the "right" object only on the first call and caches it. With at least one
        /// friend it shows the list and the button and binds acceptAllEnergy; with none it shows
        /// the tip and hides the button.
        /// </summary>
        public void RePowList()
        {

            if (null==background)
            {
                background = GetRoot().transform.FindChild("right").gameObject;
            }
            if (recommendFriend.Count > 0)
            {
                background.transform.FindChild("background/social_power").gameObject.SetActive(true);
                background.transform.FindChild("background/social_energy_tips").gameObject.SetActive(false);
				background.transform.FindChild("Button").gameObject.SetActive(true);
				buindBtnHandle(background.transform.FindChild("Button").gameObject,acceptAllEnergy);
            }
            else
            {
				background.transform.FindChild("background/social_power").gameObject.SetActive(false);
                background.transform.FindChild("background/social_energy_tips").gameObject.SetActive(true);
                //按钮
				background.transform.FindChild("Button").gameObject.SetActive(false);
            }
        }

		public void SetWidget(TabWidgets aWidget)
		{
			tabWidget = aWidget;
		}
		
		public void SetTabBaseFrame(GUIFrame frame)
        {

	    }


		/// <summary>
		/// Refreshes the tab widget if one was set, then writes the user id and the friend count
		/// from SocialData into the left panel.
		/// </summary>
		public void ReFresh()
		{
			if (tabWidget != null)
			{
				tabWidget.ReFreshSomething();
			}
            root.transform.FindChild("left/id").gameObject.GetComponent<UILabel>().text = LocalUserData.GetInstance().userid;
            root.transform.FindChild("left/num").gameObject.GetComponent<UILabel>().text = SocialData.Get().friend.Count.ToString();
		}

        /// <summary>
        /// Blocks the screen and sends the list request. The block is lifted in the reply before
        /// the code is checked, so it is cleared on failure too. On success it stores the counts,
        /// replaces the list, rebuilds the grid, and then updates the panel state.
        /// </summary>
        private void updata()
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSlistEnergy info = new CTSlistEnergy();
            SocketClient.ShareInstance().SendMsg(info, (JsonObject jd) =>
            {
                STClistEnergy ret = new STClistEnergy();
                ret.Parse(jd);

                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                if (ret.code == ErrorCode.OK)
                {
                    recieve = ret.Recieve_count;
                    send = ret.Send_count;
                    // Stores the number of listed friends, not Recieve_count.
                    SocialData.Get().receivePowerCount = ret.Friends.Count;
                    SocialData.Get().maxFriend = ret.MaxFriend;
                    if (send < 0)
                        send = 0;

                    if (recieve < 0)
                        recieve = 0;

                    GetRoot().transform.FindChild("left/InputName/Label").GetComponent<UILabel>().text = recieve.ToString();
                    GetRoot().transform.FindChild("left/InputID/Label").GetComponent<UILabel>().text = send.ToString();
                    recommendFriend.Clear();
                    recommendFriend.AddRange(ret.Friends);
                    OnShow();

                    RePowList();
                }
                else
                {
                    // On any error code, the code is forwarded as a "nethint" event and local
                    // state is left unchanged.
                    EventSystem.Instance().DispatchEvent("nethint", ret.code);
                }
            });
           
        }

        /// <summary>
        /// Reuses an existing BtnMonoHandler on the button or adds one, then sets its message and
        /// attaches the callback.
        /// </summary>
        private void buindBtnHandle(GameObject btn, Welvavex.Logic.UI.MonoHandler.EventDelegate cb, string EventMsg = "")
        {
            BtnMonoHandler btnHandler = null;
            if (null == (btnHandler = btn.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler))
            {
                btnHandler = btn.AddComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            }

            btnHandler.EventMsg = EventMsg;
            btnHandler.Attach(cb);
        }

        /// <summary>
        /// Shows the limit tip when recieve is zero and sends nothing when the list is empty. On
        /// success it walks the list and marks each friend still found in SocialData while recieve
        /// stays positive. For example, with recieve 2, send 5 and three friends whose gift is 0,
        /// the first two are marked, recieve becomes 0 and send becomes 3. The third stays listed
        /// with its button still visible.
        /// </summary>
        private void acceptAllEnergy(string command)
        {

            if (recieve <= 0)
            {
                MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ECode_aceepteneyMaxLimit), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                return;
            }

            if (recommendFriend.Count <= 0)
            {
                return;
            }
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSacceptAllEnergy ctinfo = new CTSacceptAllEnergy();
            SocketClient.ShareInstance().SendMsg(ctinfo, (JsonObject jd) =>
            {
                STCacceptAllEnergy stret = new STCacceptAllEnergy();
                stret.Parse(jd);
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                if (stret.code == ErrorCode.OK)
                {
                    // Removal is collected and applied after the loop, because removing from
                    // recommendFriend inside its foreach would throw.
                    List<playerFriend> removePlayer = new List<playerFriend>();
                    foreach (var v in recommendFriend)
                    {
                        playerFriend friend = SocialData.Get().getFrindbyId(v.player_id); ;
                        if (friend != null && recieve > 0)
                        {
                            GameObject go = gameObjectsDic[v.player_id];
                            if (go != null)
                            {

                                go.transform.FindChild("GiveButton").gameObject.SetActive(false);
                                go.transform.FindChild("gotit").gameObject.GetComponent<UILabel>().enabled = true;

                                removePlayer.Add(v);
                                // send is only spent on a friend whose gift is not yet 1. Setting
                                // gift to 1 stops a later click from spending it again.
                                if (send > 0 && friend.gift!=1)
                                {
                                    send--;
                                    friend.gift = 1;
                                }
                                if (send < 0)
                                    send = 0;

                                recieve--;

                                if (recieve < 0)
                                    recieve = 0;
                            }
                        }
                    }

                    foreach (var v in removePlayer)
                    {
                        recommendFriend.Remove(v);
                    }

                    GetRoot().transform.FindChild("left/InputName/Label").GetComponent<UILabel>().text = recieve.ToString();
                    GetRoot().transform.FindChild("left/InputID/Label").GetComponent<UILabel>().text = send.ToString();

                    // Sent only after a successful reply, so listeners can refresh their reminder
                    // state.
                    Event_ReceivePowerRemind remind = new Event_ReceivePowerRemind();
                    IEventFactory.GetInstance().SendEvent(remind);
                    MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ECode_succeedToaceepteney), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stret.code);
                }
            });
            
        }


		/// <summary>
		/// command is the player_id set as EventMsg in OnReFresh. The friend record and the card
		/// are both looked up before the request and captured for the reply.
		/// </summary>
		void OnGivePowerToFriend(GameObject go,UnityEngine.Object obj, string command)
        {
            if (recieve <= 0)
            {
                MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ECode_aceepteneyMaxLimit), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                return;
            }
            playerFriend pf =SocialData.Get().getFrindbyId(command);
            GameObject _go = gameObjectsDic[command];
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSacceptEnergyAndGiveBack ctinfo = new CTSacceptEnergyAndGiveBack();
            ctinfo.PlayerId= command;
            SocketClient.ShareInstance().SendMsg(ctinfo, (JsonObject jd) =>
            {
                STCacceptEnergyAndGiveBack stret = new STCacceptEnergyAndGiveBack();
                stret.Parse(jd);

                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                if (stret.code == ErrorCode.OK)
                {
                    _go.transform.Find("GiveButton").gameObject.SetActive(false);
                   
                    // pf may be null when the id is no longer in SocialData's friends. The button
                    // still hides, but "gotit", the send decrement and the success message are
                    // skipped.
                    if (pf != null)
                        _go.transform.Find("gotit").gameObject.GetComponent<UILabel>().enabled = true;

                    recieve--;

                    if (recieve < 0)
                        recieve = 0;

                    if (pf != null && pf.gift!=1)
                    {
                        send--;
                    }

                    // For example, with recieve 1, send 0 and gift 0: recieve becomes 0, send
                    // becomes -1 and is clamped back to 0, and gift becomes 1.
                    if (send < 0)
                       send = 0;

                    if (pf != null)
                        pf.gift = 1;

                    GetRoot().transform.FindChild("left/InputName/Label").GetComponent<UILabel>().text = recieve.ToString();
                    GetRoot().transform.FindChild("left/InputID/Label").GetComponent<UILabel>().text = send.ToString();

                    // If no entry matches, Find returns null and Remove(null) leaves the list
                    // unchanged.
                    recommendFriend.Remove(recommendFriend.Find(delegate (playerFriend p) { return p.player_id == command; }));
                    if (pf != null)
                        MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ECode_succeedToaceepteney), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);

                }

                // Outside the success branch, so the remind event fires whatever code the server
                // returns. No "nethint" is dispatched here on failure.
                Event_ReceivePowerRemind remind = new Event_ReceivePowerRemind();
                IEventFactory.GetInstance().SendEvent(remind);

            });
            
        }

		/// <summary>
		/// After the base handling, the back press is passed on to the social common tab frame
		/// looked up by id.
		/// </summary>
		public override void CloseByAndroidBackBtn ()
		{
			base.CloseByAndroidBackBtn ();

			SocialCommonTabFrame fram = 
				(SocialCommonTabFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSocialCommonFrame);
			fram.CloseByAndroidBackBtn();
		}
    }
}
