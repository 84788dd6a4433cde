/*
 * Chat panel that shows one channel's messages in a scrolling grid, sends new messages and
 * animates closed back to the home frame. OnActive wires four GUI button events and the
 * Event_RefreshChatRecord event, then requests the first page with GetChart(0), whose reply is
 * only stored in TalkData. The grid itself is filled only when RefreshChatRecord receives a list,
 * each message becoming a card through AddItem and ReFreshChat, with chatList remembering ids
 * already shown so repeats are skipped. Dragging to the end of the list calls GetMoreChat for
 * further pages, and OnDeactive undoes every registration made in OnActive.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Db;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.UI;
using ZensaRix.Event;
using Welvavex.Logic.Util;
using SimpleJson;
using UnityEngine;
using ZensaRix.Time;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class TalkFrame : ListFrameBase
    {
        /// <summary>
        /// Ids already placed in the grid: AddChatMesToSroll skips any id found here, an empty list
        /// makes RefreshChatRecord recenter, and OnDeactive clears it so the next activation starts
        /// over.
        /// </summary>
        private List<int> chatList = new List<int>();
        /// <summary>
        /// Channel used by every send and fetch; OnActive sets it to eWorld.
        /// </summary>
        TalkData.TalkType curTalkType;
		/// <summary>
		/// True between OnActive and OnDeactive.
		/// </summary>
		public bool talk_show = false;
		/// <summary>
		/// Rounded local y of the scroll view recorded by RefreshChatRecord; when the current
		/// position rounds to this value, a refresh recenters the list.
		/// </summary>
		private int topY;
        public TalkFrame(int id):base(id)
        {
        }

		public override bool IsNeedShowBg()
		{
			return true;
		}

		public override bool IsCustomOpenCloseAnimation ()
		{
			return true;
		}

		public override void OnInitOnce()
		{
			framePrefabFile = "UI/Prefab/Layer_Background/talk/TalkCommon.prefab";
            base.OnInitOnce();
        }
		public override void OnActive()
		{
			base.OnActive ();
			// Must be set before GetChart(0) below, because the request takes its channel from
			// this field.
			curTalkType = TalkData.TalkType.eWorld;
            //消息发送
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSendTalk] += SendTalk;
            //本屏蔽按钮
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHidenTalkFrame] += HidenFrame;
            //点击头像 弹出另一界面
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowTalkDetail] += ShowDetailFrame;
			//点击公会按钮
			GUIEventMgr.funcs[(int)GUIFrameEventID.eTalkGuild] += OnClickTalkGuild;

			// An id of 0 asks for the first page; GetMoreChat later passes the last cached message
			// id instead.
			GetChart (0);

            //刷新整个聊天内容
			IEventFactory.GetInstance().RegisterEvent(Event_RefreshChatRecord.EVENT_ID, RefreshChatRecord);

			scrollView.onDragFinished = GetMoreChat;
            // This ordering relies on ReFreshChat naming each card's parent node from its message
            // id, so the grid follows the ids rather than insertion order.
            gridGo.sorting = UIGrid.Sorting.Alphabetic; //按照节点名称排序

			talk_show = true;
		}
		public override void OnDeactive()
		{
			// Clearing here means the next activation re-adds every message instead of rejecting
			// them as duplicates.
			chatList.Clear ();
			//移除GUI消息注册
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSendTalk] -= SendTalk;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eHidenTalkFrame] -= HidenFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowTalkDetail] -= ShowDetailFrame;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eTalkGuild] -= OnClickTalkGuild;
			// Each removal matches an addition in OnActive; a handler left registered would be
			// added a second time on the next activation and run twice per click.
			IEventFactory.GetInstance ().UnregisterEvent(Event_RefreshChatRecord.EVENT_ID,RefreshChatRecord);
			talk_show = false;
            base.OnDeactive();
		}



		//刷新整个聊天内容
		private void RefreshChatRecord(EventDataBase eventdata)
		{
			Event_RefreshChatRecord eventData = eventdata as Event_RefreshChatRecord;
			// Null events and empty lists are ignored, leaving topY and the scroll position
			// untouched.
			if (eventData == null|| eventData.List==null||0>= eventData.List.Count)
			{
				return;
			}

			// Comparison is on whole units, so a position of 12.4 still counts as the starting
			// position when topY is 12.
			bool refreshNeedCenter = (topY == Convert.ToInt32(Math.Round(scrollView.transform.localPosition.y)))?true:false;

			// A pushed batch containing a message from the local player also forces a recenter.
			if (eventData.isPush) {
				string playerid = LocalUserData.GetInstance ().playerId;
				foreach (chatMessage item in eventData.PushList) {
					if(item.pid == playerid)
					{
						refreshNeedCenter=true;
					}
				}
			}

			if (chatList.Count == 0) {
				refreshNeedCenter=true;
			}
			// Cards come from List; PushList is consulted only for the sender check above.
			foreach (chatMessage item in eventData.List) {
				AddChatMesToSroll (item);
			}
			if (refreshNeedCenter) {
				CenterListerCamera ();
			} else {
				gridGo.Reposition();
			}

			// topY is taken only when chatList is still empty after the additions above.
			if(chatList.Count == 0)
				topY=Convert.ToInt32(Math.Round(scrollView.transform.localPosition.y));
		}

		//刷新整个聊天内容 添加某个聊天
		private void AddChatMesToSroll(chatMessage data)
		{
			// Duplicate ids are dropped, so a message arriving again in a later refresh or page
			// adds no second card.
			if(chatList.Contains(data.id))
				return;
			TalkData.ChatMessageData chatdata = new TalkData.ChatMessageData();
			chatdata.id = data.id;
			chatdata.msg = data.msg;
			chatdata.pid = data.pid;
			chatdata.pname = data.pname;
			chatdata.plv = data.plv;
			chatdata.pvip = data.pvip;
			chatdata.prole = data.prole;
			chatdata.time = data.time;

			// ReFreshChat, given here as the fill callback, casts its user data back to
			// ChatMessageData, so the type passed must match.
			AddItem("UI/Prefab/Layer_Background/talk/TalkTheme.prefab", chatdata, ReFreshChat, true);
		}

		private void ReFreshChat(GridContentUserData userData, GameObject card)
		{
			TalkData.ChatMessageData temp = (TalkData.ChatMessageData)userData;
			// The slot is named after int.MaxValue minus the id, padded to at least nine digits,
			// so alphabetic sorting puts higher ids first: id 7 gives 2147483640 and id 5 gives
			// 2147483642, placing 7 above 5.
			card.transform.parent.name = string.Format("{0:D9}",int.MaxValue- temp.id);
            card.transform.FindChild("Root/LV/Label").GetComponent<UILabel>().text = temp.plv.ToString();
			card.transform.FindChild("Root/GameObject/VIPNUM").GetComponent<UILabel>().text = temp.pvip.ToString();
            card.transform.FindChild("Root/GameObject/name").GetComponent<UILabel>().text = temp.pname;
			card.transform.FindChild("Root/GameObject/content").GetComponent<UILabel>().text = temp.msg;
			UITextureWrap CardIconTexture = card.transform.Find("Root/GameObject/Icon").GetComponent("UITextureWrap") as UITextureWrap;
			Dictionary<string, string> o = new Dictionary<string, string>();
			o.Add("hero_id", "int");
			// Finds the card row whose card_id equals the sender's prole, reading hero_id as an
			// int; the first row's hero supplies the head icon, and with no row the icon is left
			// as it is and a warning is logged.
			List<all_cards_info.all_cards_info_data> list = all_cards_info.GetDataByQuery(new string[]{"card_id"}, new string[]{"="}, new string[]{temp.prole.ToString()}, o);
			if (list != null && 0 < list.Count) {
				CardIconTexture.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(list[0].hero_id).icon_name,UtilForFrame.EHeadIconSize.eLarge);
			} else {
				Logger.LogWarning ("Error:all_cards_info.all_cards_info_data is null card_id="+temp.prole.ToString());
			}
			// Shows only hour and minute, for example 14 : 05, with no date.
			card.transform.FindChild("Root/GameObject/time").GetComponent<UILabel>().text = Formula_cs.GetLongToDateTime(temp.time).ToString("HH : mm");
			//玩家域名通过事件向上传递
			card.GetComponent<BtnMonoHandler>().EventMsg = temp.pid.ToString();
			// Recording the id only after the card is filled is what lets AddChatMesToSroll reject
			// repeats.
			chatList.Add(temp.id);

			//如果是自己的节点 删除响应事件
			if(temp.pid == LocalUserData.GetInstance().playerId)
			{
                // With the click handler gone, tapping one's own message opens nothing;
                // ShowDetailFrame also ignores the local id.
                BtnMonoHandler b = card.GetComponent<BtnMonoHandler>();
				UnityEngine.Object.Destroy(b);
			}
            
        }

		//上拉刷新
		private void GetMoreChat()
		{
			Bounds b = scrollView.bounds;
			Vector3[] arrV3 = scrollView.GetComponent<UIPanel> ().localCorners;
			// Returns while the content's bottom edge is still below the panel's bottom corner, so
			// a fetch happens only when the list has been dragged to or past its end.
			if (b.center.y-b.extents.y < arrV3 [0].y) {
				return;
			}
			List<chatMessage> chartlist =TalkData.GetInstance().GetChatListByType(curTalkType);
			int id = 0;
			if(chartlist!=null&&0< chartlist.Count)
			{
				// The last cached message id becomes the paging cursor, or 0 when nothing is
				// cached.
				id=chartlist[chartlist.Count-1].id;
			}
			// Paging stops once 50 messages are cached for this channel, or when TalkData reports
			// no more data for it.
			if (chartlist != null && chartlist.Count >= 50) {
				return;
			}
			if (!TalkData.GetInstance ().GetHasData (curTalkType)) {
				return;
			}
			Logger.LogWarning("lastidlastidlastidlastid="+id.ToString());
			GetChart (id);

		}



		public void SendTalk(GameObject go,UnityEngine.Object obj,string command)
		{
			if (null == GetRoot ()) {
				Logger.LogWarning ("Error:TalkFrame getroot() is null");
				return;
			}
			Transform input = GetRoot ().transform.FindChild ("Anchor/Frame/input/Text");
			if (null == input) {
				Logger.LogWarning ("Error:TalkFrame input/Text not fount");
				return;
			}
			var inputText = input.gameObject.GetComponent<UIInput> ();
			if (null == inputText) {
				Logger.LogWarning ("Error:TalkFrame input/Text UIInput Component not fount");
				return;
			}
			// Whitespace-only input is refused, but the length check below counts the untrimmed
			// text: 52 characters including spaces pass, 53 are refused.
			if (String.IsNullOrEmpty (inputText.value.Trim())) {
				MessageBox.Show(MLangMgr.Inst().GetText(910782),EMsgBoxType.eTips);
				return;
			}
			if (curTalkType == TalkData.TalkType.eNone) {
				Logger.LogWarning ("Error:curTalkType ==TalkData.TalkType.eNone message not send");
				return;
			}
			if (inputText.value.Length > 52) {
                MessageBox.Show(MLangMgr.Inst().GetText(70282), EMsgBoxType.eTips);
				return;
			}
			SendChart (inputText);
		}

		public void OnClickTalkGuild(GameObject go, UnityEngine.Object obj, string command){
			MessageBox.Show(MLangMgr.Inst().GetText(60004),EMsgBoxType.eTips);
		}

		//展示Myinfo
		public void ShowDetailFrame(GameObject go,UnityEngine.Object obj,string command)
		{
			// The command carries the clicked sender's player id.
			if (command == LocalUserData.GetInstance ().playerId) {
				return;
			}
			TalkPlayerFrame frame = GUIFrameMgrFactory.GetInstance ().GetFrame (186) as TalkPlayerFrame;
			// Set before ShowModal because TalkPlayerFrame.OnActive reads playerid and loads
			// nothing when it is empty.
			frame.playerid = command;
		
			GUIFrameMgrFactory.GetInstance ().ShowModal((int)GUIFrameID.eTalkDetail,() => {
				
				var tempFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTalkDetail) as TalkPlayerFrame;
				if (tempFrame == null|| null == tempFrame.GetRoot()) {
					Logger.LogWarning ("Error:TalkPlayerFrame is null");
					return;
				}
			});
		}

		public void HidenFrame(GameObject go, UnityEngine.Object obj, string command)
		{
			// The home frame is required first because its Talk button is re-shown after the chat
			// closes; without it no animation plays.
			var frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
			if (frame == null || null == frame.GetRoot())
			{
				Logger.LogWarning ("Error:HomeFrame is null");
				return;
			}
		    PlayAnimation("ui_talk_animation001", "Anchor/Frame",true, delegate()
			{
				GetRoot().transform.FindChild("Anchor/Frame/closeBtn").gameObject.SetActive(false);
				int timer = -1;
				TimerFactory.GetInstance().CreateAndStart(5, () =>
				{
					// After BackFrame the home Talk button is re-enabled and CTSquitWorldChat is
					// sent; if Anchor_LB/Talk is missing the callback returns first and the quit
					// message is not sent.
					GUIFrameMgrFactory.GetInstance().BackFrame();
					Transform clickobj = frame.GetRoot().transform.FindChild("Anchor_LB/Talk");
					if (null == clickobj) {
						Logger.LogWarning ("Error:HomeFrame Anchor_L/Talk not fount");
						return;
					}
					clickobj.gameObject.SetActive(true);
					//退出世界聊天室
					CTSquitWorldChat squitChat = new CTSquitWorldChat();
					SocketClient.ShareInstance ().SendMsg (squitChat);
				}, out timer);
			}); 
			
		}
		public void SendChart(UIInput message)
		{
		    CTSsendChat newchat = new CTSsendChat();
			newchat.Channel = (int)curTalkType;
		    newchat.Message = message.value;
            // The screen stays blocked until the reply arrives, and the input is cleared only on
            // ErrorCode.OK, so a failed message remains in the box.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
		    SocketClient.ShareInstance().SendMsg(newchat, delegate(JsonObject jd)
		    {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
		        STCsendChat msg = new STCsendChat();
		        msg.Parse(jd);
		        if (msg.code == ErrorCode.OK)
		        {
		            message.value = string.Empty;
		        }
		        else
		        {
		            EventSystem.Instance().DispatchEvent("nethint", msg.code);
		        }
		    });
		}
		//向服务器请求聊天数据
		public void GetChart(int id)
		{
			CTSgetChat newchat = new CTSgetChat();
			newchat.Channel = (int)curTalkType;
			newchat.Id = id;
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            SocketClient.ShareInstance ().SendMsg (newchat, delegate(JsonObject jd) {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
				STCgetChat chat = new STCgetChat ();
				chat.Parse (jd);
				if (chat.code == ErrorCode.OK) {
					// A successful reply only stores the chats in TalkData under this channel;
					// this method does not touch the grid.
					TalkData.GetInstance ().InsertChatMessage ((int)curTalkType, chat.Chats);
				} else {
					EventSystem.Instance ().DispatchEvent ("nethint", chat.code);
				}
			});
		}
		public override void CloseByAndroidBackBtn ()
		{
			// The back button takes the same animated hide path as the on-screen hide button.
			HidenFrame(null,null,string.Empty);
		}
    }
}
