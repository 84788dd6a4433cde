/*
 * Shows the player's owned cards as a scrolling grid of square portraits and lets them pick one as
 * their displayed portrait. OnActive subscribes the close and select handlers and builds the list.
 * OnDeactive removes the same two handlers, so each activation must be matched by a deactivation
 * or the handlers would be added twice. RefreshCardCallBack fills each grid item and stores the
 * card id in the item's button message. OnSelectPortrait parses such an id, sends it to the
 * server, and on success records it locally and closes the frame.
 */
using System;
using System.Collections.Generic;
using ZensaRix.UI;
using ZensaRix.NetWork;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame
{
	public class ChangePotraitFrame : ListFrameBase
	{
		/// <summary>
		/// Prefab instantiated once per owned card as a grid item.
		/// </summary>
		private const string ICONPATH = "UI/Prefab/Icon/SquarePotrait.prefab";

		public ChangePotraitFrame (int id) : base (id)
		{
		}

		public override void OnInitOnce ()
		{
			this.framePrefabFile = "UI/Prefab/Layer_Background/ChangePotrait.prefab";
			base.OnInitOnce ();
		}

		public override void OnActive ()
		{
			base.OnActive ();
			GUIEventMgr.funcs [GUIFrameEventID.eClosePortrait.GetHashCode ()] += this.OnCloseFrame;  
			GUIEventMgr.funcs [GUIFrameEventID.eSelectPortrait.GetHashCode ()] += this.OnSelectPortrait;
			LoadFrameList ();
		}

		public override void OnDeactive ()
		{
			GUIEventMgr.funcs [GUIFrameEventID.eClosePortrait.GetHashCode ()] -= this.OnCloseFrame;  
			GUIEventMgr.funcs [GUIFrameEventID.eSelectPortrait.GetHashCode ()] -= this.OnSelectPortrait;
			base.OnDeactive ();
		}

		private void LoadFrameList ()
		{
			List<RoleData> list = new List<RoleData> ();
			// Fills list with card entries filtered by the have-card flag. An empty or null result
			// logs a warning and returns before any item is added or the camera is centered.
			Formula_cs.GetAllCardListInfo (ref list, (int)EHaveCard.eHaveCard);
			if (list == null || list.Count == 0) {
				Logger.LogWarning ("Error:List is null");
				return;
			}
			for (int i = 0, count = list.Count; i < count; ++i) {
				// Entries whose has_card differs from eHaveCard are skipped again here, so only
				// owned cards get a portrait.
				if (list [i].cardListData.has_card != (int)EHaveCard.eHaveCard) {
					continue;
				}
				PotraitData data = new PotraitData ();
				data.roleData = list [i];
				AddItem (ICONPATH, data, RefreshCardCallBack,false);
			}
			CenterListerCamera ();
		}

		public void OnSelectPortrait (UnityEngine.GameObject go, System.Object obj, string command)
		{
			int parid = -1; 
			// A command that is not a whole number logs a warning and closes the frame without
			// sending any request.
			if (!int.TryParse (command, out parid)) {
				Logger.LogWarning ("Error:command convert to int error;command="+command);
				GUIFrameMgrFactory.GetInstance().Deactive ((int)GUIFrameID.eChangePotrait,true);
				return;
			}
			// Picking the card already shown is a no-op that leaves the frame open and sends
			// nothing.
			if (parid == LocalUserData.GetInstance().userListData.show_card_id) {
				return;
			}
			CTSupdateShowCard req = new CTSupdateShowCard ();
			// The screen is blocked from before the send until the reply arrives. The reply
			// handler unblocks it first, whatever the result code.
			UIUtil.BlockScreenForWaiting (true, EEvent_WaitingBlockState.eDelayCard);
			req.CardID = parid;
			SocketClient.ShareInstance ().SendMsg (req, delegate(SimpleJson.JsonObject jd) {
				UIUtil.BlockScreenForWaiting (false, EEvent_WaitingBlockState.eDelayCard);
				STCupdateShowCard msg = new STCupdateShowCard ();
				msg.Parse (jd);
				if (msg.code == ErrorCode.OK) {
					// Only an OK reply updates the locally cached show_card_id, which
					// RefreshCardCallBack compares against to mark the selected card.
					LocalUserData.GetInstance ().userListData.show_card_id = parid;							
					//更新，个人信息
					IEventFactory.GetInstance ().SendEvent (
						new Event_RefreshNameAndIcon ());					
					GUIFrameMgrFactory.GetInstance().Deactive ((int)GUIFrameID.eChangePotrait,true);
				} else {
					// Any other code is passed to the nethint event, and the frame stays open for
					// another choice.
					EventSystem.Instance ().DispatchEvent ("nethint", msg.code);
				}
			});
		}

		public void OnCloseFrame (UnityEngine.GameObject go, System.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance ().Deactive ((int)GUIFrameID.eChangePotrait,true);
		}

		private void RefreshCardCallBack (GridContentUserData userData, UnityEngine.GameObject itemGo)
		{
			PotraitData data = userData as PotraitData;
			if (data == null) {
				Logger.LogWarning ("Error:data is null");
				return;
			}
			UITextureWrap role_icon_Frame = itemGo.transform.Find ("icon").GetComponent ("UITextureWrap") as UITextureWrap;
			role_icon_Frame.isAsyncLoad = false;
			role_icon_Frame.textureFileName =  UtilForFrame.GetRoleHeadIconByBasicAvatar(data.roleData.roleHeroInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge);
			itemGo.transform.FindChild ("suitnum/level_Num").GetComponent<UILabel> ().text = Formula_cs.ConvertCardNumber (data.roleData.cardInfoData.number);
			itemGo.transform.FindChild ("suitnum/suit_icon_Up").GetComponent<UISprite> ().spriteName =	
				UtilForFrame.GetSuitsResName ((Role.CoDef.ESuit)data.roleData.cardInfoData.suits);			
			UILabel lb = itemGo.transform.FindChild ("info/sword_Lab").GetComponent<UILabel> ();
			lb.text = MLangMgr.Inst ().GetText (data.roleData.roleHeroInfo.role_name);
			lb.color = Formula_cs.GetRoleNameColor (data.roleData.cardListData.quality);
			// The card id written here uses the same form that OnSelectPortrait parses from its
			// command.
			itemGo.GetComponent<BtnMonoHandler> ().EventMsg = data.roleData.cardListData.id.ToString ();
			//是当前选中卡片，显示已选择状态
			if (data.roleData.cardListData.id == LocalUserData.GetInstance().userListData.show_card_id) {
				// The "change" child is looked up by name and only shown when it is present, so an
				// item without it still renders.
				UnityEngine.Transform trans = itemGo.transform.FindChild ("change");
				if (null != trans) {
					trans.gameObject.SetActive (true);
				}
			}
		}
		/// <summary>
		/// Closs the by android back btn.
		/// </summary>
		public override void CloseByAndroidBackBtn ()
		{
			// The Android back button closes the frame the same way as the close event, passing no
			// sender or data.
			OnCloseFrame (null, null, string.Empty);
		}

		/// <summary>
		/// Grid item payload carrying the RoleData that RefreshCardCallBack reads back when the
		/// item is drawn.
		/// </summary>
		public class PotraitData : GridContentUserData
		{
			public RoleData roleData;
		}
		
	}
}
