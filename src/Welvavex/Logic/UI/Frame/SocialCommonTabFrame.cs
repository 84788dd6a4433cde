/*
 * Hosts the social screen as a strip of five tab buttons, each of which swaps in a separate
 * sub-frame through the frame manager. OnActive subscribes to UI and remind events, collects
 * BannerBtn1 to BannerBtn5 and selects the ContentType tab. OnDeactive removes the same
 * subscriptions and resets the tab state. Every tab switch passes through ChangeBtnSelected, which
 * ignores the tab already open and routes tab 5 through a feature-unlock check and a server
 * request before ChangeBtn activates its sub-frame. CurTabIndex and currentSubFrame record the
 * open tab and sub-frame, and the back, close and remind handlers act on them.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using System.Collections.Generic;
using ZensaRix.Res;
using ZensaRix.Plat;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using Welvavex.Logic.UI;
using ZensaRix.Time;
using ZensaRix.NetWork;
using ZensaRix.MLan;

namespace Welvavex.Logic.UI.Frame
{
	/**
	 * 社交公用Tab界面
	 * */
	public class SocialCommonTabFrame : GUIFrameDefaultImpl
	{
        /// <summary>
        /// Tab number from 1 to 5 that is selected on the next OnActive. It indexes btns as
        /// ContentType - 1, so a value outside that range throws there.
        /// </summary>
        public int ContentType { get { return contentType; } set { contentType = value; } }
		private int CurTabIndex;                    //当前Tab栏对应的Tab页
		/// <summary>
		/// Frame ID of the open sub-frame. ChangeBtn deactivates it before activating the next one
		/// and then overwrites it.
		/// </summary>
		private int currentSubFrame;				//当前的子界面
		/// <summary>
		/// Serves both as the number of tab buttons collected and, as the string "5", as the
		/// command of the reinforcement tab.
		/// </summary>
		private static int SetReinfFunction = 5;	// 增援功能
		protected int contentType = 1;	//	社交公用Tab界面的内容显示类型,默认是显示好友界面
        /// <summary>
        /// Keys are the tab command strings "1" to "5". A command missing here makes the indexer in
        /// ChangeBtn throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, GUIFrameID> subFrameDict = new Dictionary<string, GUIFrameID> ();
        private List<GameObject> btns = new List<GameObject> (5);


		public SocialCommonTabFrame (int _id) : base (_id)
		{
		}

		public override bool IsNeedShowBg ()
		{
			return true;
		}

		public override void OnInitOnce ()
		{
			base.OnInitOnce ();
			subFrameDict.Add("1", GUIFrameID.eFriendListFrame);
			subFrameDict.Add("2", GUIFrameID.eAddFriendFrame);
            subFrameDict.Add("3", GUIFrameID.eApplyFriendFrame);
            subFrameDict.Add("4", GUIFrameID.eSocialPower);
			subFrameDict.Add ("5", GUIFrameID.eSetReinforceFrame);
		}

		public override void OnLoadAsset ()
		{
			base.OnLoadAsset ();
			IResFact.Inst ().LoadAssetAsync ("UI/Prefab/Layer_Background/Social/SocialCommon.prefab", this, "OnLoadFinished");
		}

		private void OnLoadFinished (string name, AssetRef asset)
		{
			GameObject root = InstantiateFrame (asset.Asset);
			SetRoot (root);
		}

		public override void OnActive ()
		{
			base.OnActive ();

			RemindJudge.GetInstance().RegisterRemindJudge_Social();
			
			GUIEventMgr.funcs [(int)GUIFrameEventID.eFrame_Back] += this.OnBack;
			GUIEventMgr.funcs [(int)GUIFrameEventID.eFrame_Close] += this.OnClose;
			GUIEventMgr.funcs [(int)GUIFrameEventID.eCommonTabSelected] += this.OnChangeTabClick;
			GUIEventMgr.funcs [(int)GUIFrameEventID.eHomeBuyGold] += UICommonUtil.OnBuyGold;
			GUIEventMgr.EventRefreshUIAfterBuyCB += RefreshRes;
			
			IEventFactory.GetInstance ().RegisterEvent (Event_ReceiveFriendRemind.EVENT_ID, InitSocialTabRemind);
			
			IEventFactory.GetInstance ().RegisterEvent (Event_ReceivePowerRemind.EVENT_ID, InitSocialTabRemind);

			// Button i lands at index i - 1, so the list index lines up with tab command i.
			for (int i = 1; i <= SetReinfFunction; i++) {
				btns.Add (GetRoot ().transform.FindChild (string.Format ("Tab/BannerBtn{0}", i.ToString ())).gameObject);
			}
			// Called with false here, unlike the true used when the tab is tapped. The result only
			// sets the lock overlay on BannerBtn5.
			bool isSetReiInfUnlock = UICommonUtil.UnlockNewFeature (EHomeFeature.eReinforcements, false);
			GetRoot ().transform.FindChild ("Tab/BannerBtn5/lock").gameObject.SetActive (!isSetReiInfUnlock);
			
			RefreshRes ();
			// CurTabIndex is 0 here, so the duplicate check never skips the first selection; the
			// command always matches the tab of the highlighted button.
			ChangeBtnSelected (btns [ContentType - 1], ContentType.ToString ());
            // A null event argument is acceptable because InitSocialTabRemind never reads it.
            InitSocialTabRemind(null);
		}

		public override void OnDeactive ()
		{
			RemindJudge.GetInstance().UnRegisterRemindJudge_Social();
			
			GUIEventMgr.funcs [(int)GUIFrameEventID.eFrame_Back] -= this.OnBack;
			GUIEventMgr.funcs [(int)GUIFrameEventID.eFrame_Close] -= this.OnClose;
			GUIEventMgr.funcs [(int)GUIFrameEventID.eCommonTabSelected] -= this.OnChangeTabClick;
			GUIEventMgr.funcs [(int)GUIFrameEventID.eHomeBuyGold] -= UICommonUtil.OnBuyGold;
			GUIEventMgr.EventRefreshUIAfterBuyCB -= RefreshRes;
			
			IEventFactory.GetInstance().UnregisterEvent(Event_ReceiveFriendRemind.EVENT_ID, InitSocialTabRemind);
			
			IEventFactory.GetInstance().UnregisterEvent(Event_ReceivePowerRemind.EVENT_ID, InitSocialTabRemind);

			// OnActive appends the five buttons again on every activation. Clearing the list here
			// keeps it at five entries, so ContentType - 1 points at live objects.
			btns.Clear();
			// Sent after this frame's own listener is removed, so it reaches other listeners
			// without re-running InitSocialTabRemind here.
			IEventFactory.GetInstance().SendEvent(new EventDataBase(Event_ReceiveFriendRemind.EVENT_ID));
			// Reset so the duplicate-tab check in ChangeBtnSelected cannot skip the first
			// selection of the next activation.
			CurTabIndex = 0;
			base.OnDeactive ();
		}

		public override void OnRelease ()
		{
			base.OnRelease ();
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
		}

		
		private void InitSocialTabRemind (EventDataBase data)
		{
			// The remind count arrives through the SocialTabRemind callback, not as a return
			// value.
			Formula_cs.SocialRemind (SocialTabRemind);
		}

		private void SocialTabRemind (int num)
		{
			SocialPowerRemindParam para = new SocialPowerRemindParam (num);
			// Both markers receive the open tab together with the tab they sit on (3 and 4), so
			// one count is judged against two different tabs.
			para.CurTabIndex = CurTabIndex;
			para.TabIndex = 3;
			RemindShowFactory.GetPromptShow ().UpdateRemind (ERemindType.eApplyForFriend, para, GetRoot ().transform.FindChild ("Tab/BannerBtn3/RemindRoot").gameObject, false);
			
			SocialPowerRemindParam para1 = new SocialPowerRemindParam (num);
			para1.CurTabIndex = CurTabIndex;
			para1.TabIndex = 4;
			RemindShowFactory.GetPromptShow ().UpdateRemind (ERemindType.eSocialPower, para1, GetRoot ().transform.FindChild ("Tab/BannerBtn4/RemindRoot").gameObject, false);
		}

		private void OnBack (GameObject go, Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance ().BackFrame ();
			// The sub-frame is a separate frame, so it is deactivated explicitly after the frame
			// manager steps back.
			GUIFrameMgrFactory.GetInstance ().Deactive (this.currentSubFrame, true);
		}

		private void OnClose (GameObject go, Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance ().Deactive (this.currentSubFrame, true);
			// Closes the open sub-frame, then calls Bottom4FrameStack(false) instead of stepping
			// back one frame.
			GUIFrameMgrFactory.GetInstance ().Bottom4FrameStack (false);
		}

		public void OnChangeTabClick (GameObject _go, Object obj, string command)
		{
			ChangeBtnSelected (_go, command);
		}

		/*
		 * 改变切换按钮的选中情况
		 * */
		private void ChangeBtnSelected (GameObject _go, string command)
		{
			
			// Example: with tab 2 open, the command "2" returns here without touching any frame.
			if(CurTabIndex.ToString() == command)
			{
				return;
			}

			// Tab 5 opens only if the unlock check passes and the server reply in GetReinforce
			// matches a local role. If the tab is locked, nothing more happens.
			if (command == SetReinfFunction.ToString ()) {
				bool isUnlock = UICommonUtil.UnlockNewFeature(EHomeFeature.eReinforcements, true);
				if(isUnlock)
				{
				GetReinforce (_go,command);
				}
				
				return;
			}

			ChangeBtn (_go, command);
		}

		public void ChangeBtn(GameObject _go, string command)
		{
			// Example: the command "3" deactivates the open sub-frame, activates eApplyFriendFrame
			// and records that frame as current.
			GUIFrameMgrFactory.GetInstance().Deactive(currentSubFrame, true);
			GUIFrameMgrFactory.GetInstance().Active(((int)subFrameDict[command]));
			this.currentSubFrame = ((int)subFrameDict[command]);
			
			// If _go is null, the highlighting is skipped but the sub-frame still switches.
			if (null != _go && null != btns && 0 < btns.Count) {
				foreach (GameObject btn in btns) {
					TabSelectedMono _tabSelectedMono = btn.GetComponent (typeof(TabSelectedMono)) as TabSelectedMono;
					if (null != _tabSelectedMono) {
						if (btn == _go) {
							_tabSelectedMono.Selected (true, true);
						} else {
							_tabSelectedMono.Selected (false, true);
						}
					}
				}
			}
			// A non-numeric command leaves CurTabIndex at 0, because TryParse writes 0 on failure.
			int.TryParse(command,out CurTabIndex);
			// Redraws the tab 3 and tab 4 markers with the stored power count, since the open tab
			// has just changed.
			SocialTabRemind(SocialData.Get().receivePowerCount);
		}

		public void GetReinforce (GameObject _go,string command)
		{
			
			// The screen stays blocked until the reply arrives. The callback lifts the block
			// first, including on error codes.
			UIUtil.BlockScreenForWaiting (true, EEvent_WaitingBlockState.eDelayCard);
			CTSgetSelfReinforcementID send = new CTSgetSelfReinforcementID ();
			SocketClient.ShareInstance ().SendMsg (send, (SimpleJson.JsonObject jd) => {
			
				UIUtil.BlockScreenForWaiting (false, EEvent_WaitingBlockState.eDelayCard);
				STCgetSelfReinforcementID rep = new STCgetSelfReinforcementID ();
				rep.Parse (jd);
				
				if (rep.code == ErrorCode.OK) {
					
					// If no local role matches the returned Cid, the reply is dropped with no
					// message and no tab change.
					RoleData soldier = getReinforcebyId(rep.Cid.ToString ());
					
					if(soldier != null )
					{
						SetReinforceFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSetReinforceFrame) as SetReinforceFrame;
						// The ID is stored on the reinforcement frame before ChangeBtn activates
						// that frame.
						frame.ReinforceId = rep.Cid.ToString ();
						
						ChangeBtn(_go,command);
					}
					
				} else {
					EventSystem.Instance ().DispatchEvent ("nethint", rep.code);
				}
			});
			
		}
		public RoleData getReinforcebyId(string id)
		{
			
			// An empty id falls back to the first local role when any exist. With no roles, the
			// loop finds nothing and the method returns null.
			if (string.IsNullOrEmpty (id) && LocalUserData.GetInstance ().roleDatas.Count > 0) {
				
				return LocalUserData.GetInstance ().roleDatas [0];
			}
			foreach (RoleData soldier in LocalUserData.GetInstance().roleDatas)
			{
				// Linear search that compares card_id as a string; the first match wins.
				if(soldier.cardListData.card_id.ToString () == id )
				{
					return soldier;
				}
			}
			return null;
		}
		
		public void RefreshRes ()
		{
		}

		public override void CloseByAndroidBackBtn(){
			// The Android back button acts as a full close, not a single back step.
			OnClose(null, null, string.Empty);
		}
	}
}
