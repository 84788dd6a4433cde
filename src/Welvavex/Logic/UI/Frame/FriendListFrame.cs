using System;
using System.Runtime.CompilerServices;
using ZensaRix.Event;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using static ZensaRix.Db.role_info;
using static ZensaRix.Db.card_info;
using static ZensaRix.Db.skill_info;
using ZensaRix.MLan;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Friends tab content: pulls the friend list from the server, fills a scrolling grid with one
	/// row per friend, and shows the picked friend's hero model, card and profile in the left
	/// panel. Taps on rows and on give buttons come back through GUIEventMgr events, which exist
	/// only between OnActive and OnDeactive.
	/// </summary>
	public class FriendListFrame : ListFrameBase, TabContentFrameBase
	{
		protected AssetRef assetRef;

		protected TabWidgets tabWidget;

		/// <summary>
		/// Hero model now under left/heroShow/mode. ClearHero destroys it whenever a new one is
		/// loaded and when the frame is deactivated.
		/// </summary>
		private UnityEngine.GameObject hero;

		/// <summary>
		/// Bundle that holds the current hero model. It is unloaded before the next load and on
		/// deactivation.
		/// </summary>
		private string bundleName;

		private UIDraggableCamera udraggablecamera;

		/// <summary>
		/// Set in ReFreshFriendHero before ShowHero is called, because the load callback reads
		/// scale_factor_menu from it.
		/// </summary>
		private role_info_data roleInfoData;

		private card_info_data cardInfoData;

		private playerFriend selectFriend;

		/// <summary>
		/// Passed by ref to UtilForFrame.MakeFriendsEffectByQuality, which may store a new effect
		/// object here.
		/// </summary>
		public UnityEngine.GameObject effect_quality;

		public FriendListFrame(int id) : base(id) {}

		public override void OnInitOnce()
		{
			framePrefabFile = "UI/Prefab/Layer_Background/Social/FriendList.prefab";
			base.OnInitOnce();
		}

		public override void OnActive()
		{
			base.OnActive();
			// Each handler added here is removed in OnDeactive, so the frame gets row, give and
			// delete events only while it is active.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFriendSelect] += new GUIEventMgr.EventFunction(OnFriendlistSelect);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGivePowerToFriend] += new GUIEventMgr.EventFunction(OnGivePowerToFriend);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eDeleteFriend] += new GUIEventMgr.EventFunction(OnDeleteFriend);
			// A broadcast of event 587 calls CallbackReFresh, which runs ReFresh again.
			IEventFactory.GetInstance().RegisterEvent(587, new Void_EventDataBase(CallbackReFresh));
			GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(ReFresh);
			// Hides the panels first, so nothing shows before the server reply in FreshMaxFriend
			// fills them in.
			this.InItSetting();
			this.ReFresh();
		}

		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFriendSelect] -= new GUIEventMgr.EventFunction(OnFriendlistSelect);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGivePowerToFriend] -= new GUIEventMgr.EventFunction(OnGivePowerToFriend);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eDeleteFriend] -= new GUIEventMgr.EventFunction(OnDeleteFriend);
			IEventFactory.GetInstance().UnregisterEvent(587, new Void_EventDataBase(CallbackReFresh));
			GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(ReFresh);
			// Unloads the hero bundle and destroys the model before the base class deactivates the
			// frame.
			DownloadManager.Instance.UnloadBundle(bundleName);
			ClearHero();
			base.OnDeactive();
		}

		/// <summary>
		/// Hides every panel. ShowEmptyTips later turns on either "left" and "Button" or
		/// "EmptyLeft". Nothing in this class turns the Yes/No buttons, social_p_all or num_all
		/// back on.
		/// </summary>
		private void InItSetting()
		{
			UnityEngine.GameObject root = GetRoot();
			if (null == root) return;
			root.transform.FindChild("Button").gameObject.SetActive(false);
			root.transform.FindChild("left").gameObject.SetActive(false);
			root.transform.FindChild("EmptyLeft").gameObject.SetActive(false);
			root.transform.FindChild("left/YesButton").gameObject.SetActive(false);
			root.transform.FindChild("left/NoButton").gameObject.SetActive(false);
			root.transform.FindChild("right/social_p_all").gameObject.SetActive(false);
			root.transform.FindChild("right/num_all").gameObject.SetActive(false);
		}

		/// <summary>
		/// Each call asks the server for the friend list again (see FreshMaxFriend), so the grid
		/// and counts are rebuilt when the reply arrives, not when this returns.
		/// </summary>
		public void ReFresh()
		{
			if (null != tabWidget)
				tabWidget.ReFreshSomething();

			FreshMaxFriend();
		}

		public void SetTabBaseFrame(GUIFrame frame) {}

		public void SetWidget(TabWidgets aWidget)
		{
			tabWidget = aWidget;
		}

		/// <summary>
		/// Fills the left panel for the friend with this id. If SocialData has no such friend, it
		/// returns and the panel keeps what it showed before. It stops early, leaving later fields
		/// unset, when the hero or card entry is missing from the role or card tables.
		/// </summary>
		private void ReFreshFriendHero(string id = null)
		{
			selectFriend = global::Welvavex.Logic.UData.SocialData.Get().getFrindbyId(id);
			if (selectFriend == null) return;
			UnityEngine.Transform transform = GetRoot().transform.FindChild("Button");

			if (null != transform && null != transform.gameObject && null != transform.gameObject.GetComponent<BtnMonoHandler>())
				transform.gameObject.GetComponent<BtnMonoHandler>().EventMsg = selectFriend.player_id.ToString();

			int hero_id = selectFriend.show_hero_id;
			roleInfoData = Formula_cs.GetRoleInfo(hero_id);
			if (roleInfoData == null)
			{
				global::ZensaRix.Util.Logger.LogError("roleInfoData is null");
				return;
			}
			// Starts loading the 3D model in the background. The model appears later, in
			// ShowHero's callback.
			ShowHero(roleInfoData.avatar_name);
			int card_id = selectFriend.show_card_id;
			cardInfoData = Formula_cs.GetCardInfo(card_id);
			if (cardInfoData == null)
			{
				global::ZensaRix.Util.Logger.LogError("cardInfoData is null");
				return;
			}
			int suit_id = cardInfoData.suits;
			int number = cardInfoData.number;
			root.transform.FindChild("left/CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suit_id);
			root.transform.FindChild("left/CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(number);
			root.transform.FindChild("left/Card/title/fight_text").gameObject.GetComponent<UILabel>().text = selectFriend.show_force.ToString();
			root.transform.FindChild("left/army_info/hero_name1").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(roleInfoData.role_name);
			root.transform.FindChild("left/army_info/Skill/Icon_under/Skill_Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID(roleInfoData.skill_id2).skill_icon;
			RoleData roleData = Formula_cs.GetRoleDataByPlayerFriend(selectFriend);
			skill_info_data skillbyid_WithOutNeg = Formula_cs.GetActiveSkillByID_WithOutNeg(roleInfoData.skill_id2);
			// The skill text is built in two passes. The skill_des text is first formatted with
			// the extended active info, then that result is formatted again with its skillInfo.
			skill_active_info_data_Extend activeInfoData_Extend = Formula_cs.GetSkillActiveInfoData_Extend(roleData, skillbyid_WithOutNeg);	

			if (null != skillbyid_WithOutNeg)
			{
				UILabel component = root.transform.FindChild("left/army_info/Skill/skill_txt").gameObject.GetComponent<UILabel>();
				string @string = MLangMgr.Inst().GetTextById(skillbyid_WithOutNeg.skill_des, activeInfoData_Extend);
				component.text = MLangMgr.Inst().GetTextById(@string, activeInfoData_Extend.skillInfo);
			}
			root.transform.FindChild("left/Vip/Vip_Num").gameObject.GetComponent<UILabel>().text = selectFriend.vip.ToString();
			root.transform.FindChild("left/Player_Name").gameObject.GetComponent<UILabel>().text = selectFriend.player_name;
			root.transform.FindChild("left/PlayerGuild/Name").gameObject.GetComponent<UILabel>().text = selectFriend.guild;
			root.transform.FindChild("left/PlayerNote/Label").gameObject.GetComponent<UILabel>().text = selectFriend.self_status;
			root.transform.FindChild("left/Stars/level_Num").gameObject.GetComponent<UILabel>().text = selectFriend.show_card_level.ToString();
			UtilForFrame.SetCardColorByGradeFriends(root, selectFriend.quality);
			UtilForFrame.MakeFriendsEffectByQuality(root, ref effect_quality, selectFriend.quality);
		}

		/// <summary>
		/// Rebuilds the grid from SocialData.friend and sets the "count/max" label. The eb argument
		/// is not used.
		/// </summary>
		private void ReFreshFriend(EventBase eb = null)
		{
			ClearGrid();
			System.Collections.Generic.List<playerFriend> friend = global::Welvavex.Logic.UData.SocialData.Get().friend;
			// A negative maximum shows as 0. For example, 3 friends with maxFriend 50 shows
			// "3/50", and maxFriend -1 shows as "3/0".
			string text = Math.Max(0, global::Welvavex.Logic.UData.SocialData.Get().maxFriend).ToString();
			// An empty list shows the "EmptyLeft" panel with only its first label on, and adds no
			// rows.
			if (friend.Count <= 0)
			{
				ShowEmptyTips(true);
				UILabel component = GetRoot().transform.FindChild("right/num").gameObject.GetComponent<UILabel>();
				component.text = "0/" + text;
				GetRoot().transform.Find("EmptyLeft/Label").gameObject.GetComponent<UILabel>().enabled = true;
				GetRoot().transform.Find("EmptyLeft/Label_noadd").gameObject.GetComponent<UILabel>().enabled = false;
				return;
			}
			GetRoot().transform.Find("EmptyLeft/Label").gameObject.GetComponent<UILabel>().enabled = false;
			GetRoot().transform.Find("EmptyLeft/Label_noadd").gameObject.GetComponent<UILabel>().enabled = false;
			UILabel component2 = GetRoot().transform.FindChild("right/num").gameObject.GetComponent<UILabel>();
			component2.text = global::Welvavex.Logic.UData.SocialData.Get().friend.Count + "/" + text;
			this.ShowEmptyTips(false);
			foreach (playerFriend current in friend)
			{
				// ReFreshFriendItem fills each row. The friend object goes with it as the row's
				// user data.
				AddItem("UI/Prefab/Layer_Background/Social/FriendScroll.prefab", current, new UIGridContent.RefreshContentCallback(ReFreshFriendItem), true);
			}
			// Runs after all rows are added, so the list camera is centered on the full list.
			CenterListerCamera();
		}

		/// <summary>
		/// Row callback: binds one friend's data and events to a row instance made from
		/// FriendScroll.prefab.
		/// </summary>
		private void ReFreshFriendItem(GridContentUserData userData, UnityEngine.GameObject card)
		{
			playerFriend playerFriend = (playerFriend)((object)userData);
			// UIGridContent has taken the row's drag camera off (drags go to the scroll view).
			UIDragCamera component = card.GetComponent<UIDragCamera>();
			// Gives the row's drag camera back to this frame's draggable camera, so dragging on a
			// row scrolls the list.
			if (component != null) component.draggableCamera = udraggablecamera;
			// Tapping the row raises eFriendSelect with the player id. OnFriendlistSelect passes
			// that id to ReFreshFriendHero.
			card.GetComponent<BtnMonoHandler>().EventMsg = playerFriend.player_id;
			card.GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eFriendSelect;
			// A nonzero gift flag means power was already given, so the "gave" sprite shows
			// instead of the "give" sprite.
			if (playerFriend.gift != 0)
			{
				card.transform.FindChild("GiveButton/social_gavesta").gameObject.SetActive(true);
				card.transform.FindChild("GiveButton/social_givesta").gameObject.SetActive(false);
			}
			else
			{
				card.transform.FindChild("GiveButton/social_gavesta").gameObject.SetActive(false);
				card.transform.FindChild("GiveButton/social_givesta").gameObject.SetActive(true);
			}
			// The give button raises eGivePowerToFriend with the same id. OnGivePowerToFriend gets
			// this button as its GameObject.
			BtnMonoHandler component2 = card.transform.FindChild("GiveButton").GetComponent<BtnMonoHandler>();
			component2.eventID = GUIFrameEventID.eGivePowerToFriend;
			component2.EventMsg = playerFriend.player_id;
			card.transform.FindChild("level").gameObject.GetComponent<UILabel>().text = playerFriend.level.ToString();
			(card.transform.FindChild("name").gameObject.GetComponent(typeof(UILabel)) as UILabel).text = playerFriend.player_name;
			// The row icon is the hero's icon_name with "_L" added, e.g. "abc" becomes "abc_L".
			card.transform.Find("Friend_Icon/Army_Icon").GetComponent<UISprite>().spriteName = Formula_cs.GetRoleInfo(playerFriend.show_hero_id).icon_name + "_L";
			(card.transform.parent.parent.GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
		}

		/// <summary>
		/// Passing true shows only the empty-state panel. Passing false shows the detail panel and
		/// its button.
		/// </summary>
		private void ShowEmptyTips(bool showEmpty)
		{
			if (null == GetRoot())
				return;

			GetRoot().transform.FindChild("left").gameObject.SetActive(!showEmpty);
			GetRoot().transform.FindChild("Button").gameObject.SetActive(!showEmpty);
			GetRoot().transform.FindChild("EmptyLeft").gameObject.SetActive(showEmpty);
		}

		private void OnFriendlistSelect(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			ReFreshFriendHero(command);
		}

		private void OnDeleteFriend(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			// Only asks SocialData to delete the friend. The grid is not rebuilt here.
			global::Welvavex.Logic.UData.SocialData.Get().deleteFriend(command);
		}

		public void CallbackReFresh(EventDataBase eventid)
		{
			ReFresh();
		}

		private void OnGivePowerToFriend(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			// The friend is looked up before the request is sent, and the reply callback updates
			// that same object.
			playerFriend pf = global::Welvavex.Logic.UData.SocialData.Get().getFrindbyId(command);
			CTSgiftEnergy cTSgiftEnergy = new CTSgiftEnergy();
			cTSgiftEnergy.PlayerId = command;
			SocketClient.ShareInstance().SendMsg(cTSgiftEnergy, delegate(SimpleJson.JsonObject jd)
			{
				STCgiftEnergy sTCgiftEnergy = new STCgiftEnergy();
				sTCgiftEnergy.Parse(jd);
				if (sTCgiftEnergy.code == ErrorCode.OK)
				{
					if (pf != null)
					{
						// go is the row's GiveButton. Flipping its child sprites and setting gift
						// to 1 keeps the row in the "gave" state after a later rebuild.
						go.transform.FindChild("social_gavesta").gameObject.SetActive(true);
						go.transform.FindChild("social_givesta").gameObject.SetActive(false);
						pf.gift = 1;
						MessageBox.Show(MLangMgr.Inst().GetText(910910), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
					}
				}
				else
				{
					// Any failure code is sent as a "nethint" event, and the row stays unchanged.
					EventSystem.Instance().DispatchEvent("nethint", sTCgiftEnergy.code);
				}
			});
		}

		/// <summary>
		/// Requests the friend list. On success it replaces maxFriend and the whole friend list in
		/// SocialData, then rebuilds the grid and the detail panel.
		/// </summary>
		public void FreshMaxFriend()
		{
			SocketClient.ShareInstance().SendMsg(new CTSlistFriends(), delegate(SimpleJson.JsonObject jd)
			{
				STClistFriends sTClistFriends = new STClistFriends();
				sTClistFriends.Parse(jd);
				if (sTClistFriends.code == ErrorCode.OK)
				{
					global::Welvavex.Logic.UData.SocialData.Get().maxFriend = sTClistFriends.MaxFriend;
					global::Welvavex.Logic.UData.SocialData.Get().friend.Clear();
					global::Welvavex.Logic.UData.SocialData.Get().friend.AddRange(sTClistFriends.Friends);
					ReFreshFriend(null);
					// Called with a null id. Whatever getFrindbyId returns for null decides
					// whether the left panel changes.
					ReFreshFriendHero(null);
				}
				else
				{
					EventSystem.Instance().DispatchEvent("nethint", sTClistFriends.code);
				}
			});
		}

		private void ClearHero()
		{
			if (hero != null)
			{
				UnityEngine.Object.Destroy(hero);
				hero = null;
			}
		}

		/// <summary>
		/// Unloads the previous bundle and model, then loads the one for this avatar name. Names
		/// not ending in "_3D" are mapped by their second underscore part, e.g. "x_abc" becomes
		/// "CH_abc_3D".
		/// </summary>
		private void ShowHero(string name)
		{
			DownloadManager.Instance.UnloadBundle(bundleName);
			this.ClearHero();
			bundleName = name;
			if (!name.EndsWith("_3D"))
			{
				string[] array = bundleName.Split(new char[]
				{
					'_'
				});
				bundleName = "CH_" + array[1] + "_3D";
			}
			// The avatar name and the mapped bundle name are both passed, and only the mapped name
			// is saved for later unloading.
			DownloadManager.Instance.LoadBundle(name, bundleName, delegate(string str, object obj)
			{
				// The load finishes later, so the callback first checks that the root and the
				// mount point still exist.
				if (null == GetRoot())
					return;
				if (GetRoot().transform.FindChild("left/heroShow/mode") == null)
					return;

				UnityEngine.GameObject gameObject = GetRoot().transform.FindChild("left/heroShow/mode").gameObject;
				UnityEngine.Quaternion identity = UnityEngine.Quaternion.identity;
				// Turns the mount -160 degrees around Y. The hero gets identity local rotation, so
				// this angle sets the facing.
				identity.eulerAngles = new UnityEngine.Vector3(0f, -160f, 0f);
				gameObject.transform.localRotation = identity;
				// Clears again because another load may have finished while this one was running.
				// Only the newest model is kept.
				this.ClearHero();
				hero = LGameObject.Instantiate(obj as UnityEngine.Object) as UnityEngine.GameObject;
				UnityEngine.NavMeshAgent component = hero.GetComponent<UnityEngine.NavMeshAgent>();
				if (component != null)
				{
					// The model is for display only, so navigation is removed and clicks are not
					// caught by its collider.
					UnityEngine.Object.Destroy(component);
				}
				UnityEngine.BoxCollider component2 = hero.GetComponent<UnityEngine.BoxCollider>();
				if (null != component2)
				{
					component2.enabled = false;
				}
				hero.transform.parent = gameObject.transform;
				float scale_factor_menu = roleInfoData.scale_factor_menu;
				hero.transform.localScale = new UnityEngine.Vector3(scale_factor_menu, scale_factor_menu, scale_factor_menu);
				hero.transform.localPosition = UnityEngine.Vector3.zero;
				hero.transform.localRotation = UnityEngine.Quaternion.identity;
				hero.AddComponent("RoleAnimationMonoHandler");
				// Puts the model on this frame's layer so the UI camera draws it.
				hero.SetRedererQAndLayer(GetLayerIndex());
				hero.SetActive(true);
			});
		}

		public override void CloseByAndroidBackBtn()
		{
			base.CloseByAndroidBackBtn();
			// Also closes the surrounding social tab frame, looked up by ID and cast to
			// SocialCommonTabFrame.
			SocialCommonTabFrame socialCommonTabFrame = (SocialCommonTabFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSocialCommonFrame);
			socialCommonTabFrame.CloseByAndroidBackBtn();
		}
	}
}
namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Contact form: loads its prefab, sends the typed text to the server as advice, and goes back
	/// one frame on success or on the back event.
	/// </summary>
	public class GMFrame : GUIFrameDefaultImpl
	{
		public GMFrame(int id) : base(id) {}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			// The finish callback is named as a string, so OnLoadUIFinished must keep this exact
			// name.
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ContactGM.prefab", this, "OnLoadUIFinished", true, 0);
		}

		private void OnLoadUIFinished(string name, AssetRef asset)
		{
			UnityEngine.GameObject gameObject = InstantiateFrame(asset.Asset);
			// Adds a reference to the loaded asset so it stays loaded after the frame instance is
			// created from it.
			asset.AddRef();
			this.SetRoot(gameObject);
		}

		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSendGM] += new GUIEventMgr.EventFunction(OnSendGM);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormBackGM] += new GUIEventMgr.EventFunction(OnCloseFrame);
		}

		public override void OnDeactive()
		{
			base.OnDeactive();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSendGM] -= new GUIEventMgr.EventFunction(OnSendGM);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormBackGM] -= new GUIEventMgr.EventFunction(OnCloseFrame);
		}

		private void OnCloseFrame(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}

		private void OnSendGM(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			UILabel component = GetRoot().transform.FindChild("Window_Up/Text/Text/Label").gameObject.GetComponent<UILabel>();
			// The text is sent only when it is not empty and differs from the text of entry
			// 101301. The frame stays open otherwise.
			if (component.text.Length > 0 && !component.text.Equals(MLangMgr.Inst().GetText(101301)))
			{
				CTSsubmitAdvise cTSsubmitAdvise = new CTSsubmitAdvise();
				cTSsubmitAdvise.Msg = component.text;
				SocketClient.ShareInstance().SendMsg(cTSsubmitAdvise, delegate(SimpleJson.JsonObject jd)
				{
					STCsubmitAdvise sTCsubmitAdvise = new STCsubmitAdvise();
					sTCsubmitAdvise.Parse(jd);
					if (sTCsubmitAdvise.code == ErrorCode.OK)
					{
						MessageBox.Show(Formula_cs.GetErrorStringByID(70163), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
						GUIFrameMgrFactory.GetInstance().BackFrame();
					}
					else if (sTCsubmitAdvise.code == ErrorCode.ADVISE_TOO_LONG)
					{
						MessageBox.Show(Formula_cs.GetErrorStringByID(70162), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
					}
				});
			}
		}
	}
}
