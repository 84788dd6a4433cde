/*
 * Shows a special-price gift pack for the activity id held in LocalUserData.special_rewards_id.
 * Once the prefab has loaded asynchronously, OnActive subscribes the close, buy and refresh
 * handlers, caches the labels in InitUI and fills them in ShowUI. ShowUI draws on the welfare
 * activity data, the activity quest and the platform's shop entry, then builds the reward grid
 * with MakeGift. The buy handler asks the server for a new order and starts the platform purchase
 * only on success. RefreshFrame reruns ShowUI when the UI refresh event fires and IsSpecialRewards
 * returns true, and OnDeactive removes the same three handlers.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Util;
using ZensaRix.Res;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using ZensaRix.Plat;
using ZensaRix.NetWork;
using ZensaRix.Event;
using ZensaRix.Time;
using ZensaRix.Db;
using static ZensaRix.Db.shop_info_ios;
using ZensaRix.MLan;
using System;

namespace Welvavex.Logic.UI.Frame
{
	//特价奖励礼包界面
	public class SpecialRechargeRewardsFrame:GUIFrameDefaultImpl
	{
		/// <summary>
		/// Asset of the gift item prefab. It is reloaded on every list MakeGift call and serves as
		/// the template for each reward item.
		/// </summary>
		private AssetRef goRef;

		//标题的label
		private UILabel ul_title;
		//内容label
		private UILabel ul_content;
		//价格label
		private UILabel ul_price;
		//活动时间
		private UILabel ul_time;
		//剩余次数
		private UILabel ul_times_remaining;

		//已经购买提示
		private GameObject go_b;
		private string itemPath = "UI/Prefab/Layer_Background/GiftItem.prefab"; 
		public SpecialRechargeRewardsFrame (int id) : base (id)
		{
		}

		public override bool IsNeedShowBg ()
		{
			return true;
		}
		
		public override void OnActive ()
		{
			base.OnActive ();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSpecialRewards] +=	this.BackFrame;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eBuySpecialRewards]  +=  this.BuySpecialRewards; 
			GUIEventMgr.EventRefreshUICB += RefreshFrame;

			// InitUI has to run before ShowUI, which writes into the labels InitUI caches. Both
			// read from the root that OnLoadFinished set.
			InitUI ();
			ShowUI ();
		}

		private void InitUI()
		{
			ul_title = this.GetRoot().transform.Find("Window/get_gift_frame").gameObject.GetComponent<UILabel>();
			ul_content = this.GetRoot().transform.Find("lable1").gameObject.GetComponent<UILabel>();
			ul_price = this.GetRoot().transform.Find("lable3").gameObject.GetComponent<UILabel>();
			ul_time = this.GetRoot().transform.Find("time").gameObject.GetComponent<UILabel>();
			ul_times_remaining = this.GetRoot().transform.Find("lable4").gameObject.GetComponent<UILabel>();

			go_b = this.GetRoot().transform.Find("starbox").gameObject;
		}

		
		private void ShowUI()
		{
			TabType t = TabType.SpecialRewards;
			int special_rewards_id = LocalUserData.GetInstance().special_rewards_id;


			// Each early return in this method leaves the labels showing whatever they held
			// before.
			if(!WelfareAwardData.Inst().dataDic.ContainsKey((int)t))
			{
				Logger.Assert(false,"Error: WelfareAwardData.Inst().dataDic not ContainsKey="+TabType.FirstPay.ToString());
				return;
			}

			WelfAcvitityData data = WelfareAwardData.Inst().dataDic[(int)t];

			if(data == null && data.activityData.dones == null && data.activityData.dones!=null &&  data.activityData.dones.Count <= 0)
			{
				Logger.Assert(false,"Error: WelfareAwardData.Inst ().dataDic [(int)TabType.FirstPay] is null");
				return;
			}

			// An empty done list ends the redraw here with only a warning.
			if(data.activityData.dones == null || data.activityData.dones.Count <= 0)
			{
				Logger.LogWarning("Error:data.activityData.dones is null");
				return;
			}

			//找要几次才可以领取的数据
			int index = 0;
			// Counts the entries before the one whose id matches. Example: ids 101, 102, 103 with
			// special id 103 give index 2, while an id not in the list leaves index equal to
			// Count, which is 3.
			foreach(activityDone done in data.activityData.dones)
			{
				if(done.id == special_rewards_id)
				{
					break;
				}
				else 
				{
					index++;
				}
			}
			
			if(index >= data.activityData.dones.Count)
			{
				Logger.LogWarning("Error: no done entry for special_rewards_id=" + special_rewards_id);
				return;
			}

			List<cellMap> lis = data.activityData.dones[index].rewards;

			// The quest looked up by the same id supplies the text keys for the title and
			// description, plus the server-side times count.
			ActivityQuestData ac_quest = WelfareAwardData.Inst().ActivityQuestsDic[special_rewards_id];

			//标题
			ul_title.text = MLangMgr.Inst().GetText(ac_quest.localData.name);
			//说明
			ul_content.text = MLangMgr.Inst().GetText(ac_quest.localData.des);

			//活动时间
			DateTime date_b = Formula_cs.ConvertStringToDateTime(data.activityData.dateBegin);
			DateTime date_e = Formula_cs.ConvertStringToDateTime(data.activityData.dateEnd);

			// Begin and end are each shown as year, month, day and hour, which gives eight
			// arguments in begin-then-end order.
			ul_time.text = MLangMgr.Inst().GetTextById(910897, new string[]{
				date_b.Year.ToString(),date_b.Month.ToString(),date_b.Day.ToString(),date_b.Hour.ToString(),
				date_e.Year.ToString(),date_e.Month.ToString(),date_e.Day.ToString(),date_e.Hour.ToString()});

		
			// Shop table selector passed to GetShopInfoByActivityID. It is 3 on Android and 2 on
			// iPhone or any other platform.
			int _tabType = 2;
		
			if(Application.platform == RuntimePlatform.Android)
			{
				_tabType = 3;
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				_tabType = 2;
			}

			shop_info_ios_data info = Formula_cs.GetShopInfoByActivityID(_tabType, special_rewards_id);
			
			int getNum = info.get_num;
			
			// The remaining count is the shop's get_num minus the quest's server times. Example:
			// get_num 3 with times 1 shows 2.
			ul_times_remaining.text = MLangMgr.Inst().GetTextById(910888, new string[]{(getNum - ac_quest.serverData.times).ToString()});

			ul_price.text = MLangMgr.Inst().GetTextById(910887, new string[]{info.price.ToString()});

			MakeGift (lis);
		}

		public override void OnDeactive ()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSpecialRewards] -=  this.BackFrame;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eBuySpecialRewards]  -=  this.BuySpecialRewards; 
			GUIEventMgr.EventRefreshUICB -= RefreshFrame;
			base.OnDeactive ();
		}

		private void RefreshFrame()
		{
			// Returns when there is no root, because everything below reads from it.
			if(GetRoot() == null)
			{
				return;
			}

			// When true, go_b is shown and the whole pack is redrawn. When false, only go_b is
			// hidden and the rest stays as it is.
			bool tag =LocalUserData.GetInstance().IsSpecialRewards();
			
			if(!tag)
			{
				go_b.SetActive(false);
			}
			else
			{
				go_b.SetActive(true);

				ShowUI ();
			}

		}

		////////////////////////////////////////////////////////////////////////////////
		//					事件处理相关
		////////////////////////////////////////////////////////////////////////////////

	public void BuySpecialRewards(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
		{
			
			// A purchase setting of 0 shows the configured message and sends no request.
			if(LocalUserData.GetInstance().currGameConfig.purchase == 0)
			{
				MessageBox.Show(LocalUserData.GetInstance().PurchaseMessage, EMsgBoxType.eOkBtn);
				
				return;
			}

			int _tabType = 2;
		
			if(Application.platform == RuntimePlatform.Android)
			{
				_tabType = 3;
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				_tabType = 2;
			}


			int _iActiveID =LocalUserData.GetInstance().special_rewards_id;
			shop_info_ios_data shop_info = Formula_cs.GetShopInfoByActivityID(_tabType, _iActiveID);
			
			// On success the block stays in place while the platform purchase runs. Only the
			// failure branch below lifts it.
			UIUtil.BlockScreenForWaiting (true, EEvent_WaitingBlockState.eQuickCard);
			UIUtil.NO_CLOSE_BLOCK_EVENT = true;

			CTSapplyNewOrderForSelf applyNewOrder = new CTSapplyNewOrderForSelf ();
			applyNewOrder.Pf = PlatformFactory.GetInstance ().GetPlatformName ();
			applyNewOrder.ShopID = shop_info.product_id;
			applyNewOrder.Os = Device.OS;
			
			
			// SendMsg returns before the reply arrives, so the log line below runs before this
			// callback.
			SocketClient.ShareInstance ().SendMsg (applyNewOrder, (SimpleJson.JsonObject jd) => {
				STCapplyNewOrderForSelf rep = new STCapplyNewOrderForSelf ();
				rep.Parse (jd);
				
				if (rep.code == ErrorCode.OK) {
					
					// shop_info is captured by the lambda, so the product id is the one looked up
					// when the button was pressed.
					PlatformFactory.GetInstance ().Purchase (shop_info.product_id);
				} else {
					
					UIUtil.BlockScreenForWaiting (false, EEvent_WaitingBlockState.eDelayCard);
					EventSystem.Instance ().DispatchEvent ("nethint", rep.code);
				}
			});
			

			Logger.LogMsg ("=========buy log:end");
		}

		public void BackFrame(GameObject btnGo, UnityEngine.Object obj, string command)
		{
	
	 	 // Deactivates the frame by its own ID instead of stepping the frame stack back.
	 	 GUIFrameMgrFactory.GetInstance().Deactive ((int)GUIFrameID.eSpecialRechargeRewardsFrame);
	
		}

		public override void OnLoadAsset ()
		{
			base.OnLoadAsset ();
			
			IResFact.Inst ().LoadAssetAsync ("UI/Prefab/Layer_Background/SpecialRechargeRewards.prefab", this, "OnLoadFinished");	}

		/**
		 * 资源加载后创建GameObject
		 * */
		public void OnLoadFinished (string name, AssetRef ass)
		{
			GameObject root = InstantiateFrame (ass.Asset);
			SetRoot (root);
		}

		private void ClearItems()
		{
			Transform parent = GetRoot ().transform.FindChild ("main/GiftPanel/DailyGift");
			
			// Unity's Destroy takes effect at the end of the frame, so childCount and the child
			// indices stay unchanged while this loop runs.
			for (int i = 0 ;i < parent.childCount ;i++ )
			{
				GameObject item = parent.GetChild(i).gameObject;
				GameObject.Destroy(item);
			}
		}
		
		public void MakeGift (List<cellMap> list)
		{
			// A null or empty list asserts and returns before ClearItems runs, so the earlier
			// items stay on screen.
			if (null == list || 0 >= list.Count) {
				Logger.Assert (false, "error! list is null");
				return;
			}
			ClearItems ();
		
			goRef = IResFact.Inst ().LoadAssetImmediately (itemPath);
			GameObject parent = GetRoot ().transform.FindChild ("main/GiftPanel/DailyGift").gameObject;
			
			bool isOnlyTwoItems = false;
			// Example: two rewards set the flag, while three do not.
			if (2 >= list.Count) {
				isOnlyTwoItems = true;
			}
			
			for (int i = 0, length = list.Count; i < length; ++i) {
				GameObject _go = GameObject.Instantiate (goRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
				
				if (isOnlyTwoItems) {
					// With two or fewer items, each item's collider is turned off, so those items
					// take no touch input.
					BoxCollider _boxCollider = _go.GetComponent<BoxCollider> ();
					if (null != _boxCollider) {
						_boxCollider.enabled = false;
					}
				}
				UtilForFrame.AddParent (_go, parent.transform);
				MakeGift (list [i].id, list [i].num, _go);
			}
			int timerid = 0;
			// The grid is repositioned from a timer after a delay of 100 instead of at once. The
			// null check covers the parent being gone by then.
			TimerFactory.GetInstance ().CreateAndStart (100, () => {
				if (null != parent) {
					parent.transform.GetComponent<UIGrid> ().Reposition();
				}
			}, out timerid, false, false, true);
		}

		public void MakeGift (int _id, int _num, GameObject go)
		{
			// An id of 0 blanks both labels and leaves the gift slot empty.
			if (0 == _id) {
				go.transform.Find ("gift_num").gameObject.GetComponent<UILabel>().text = string.Empty;
				go.transform.Find ("gift_name").gameObject.GetComponent<UILabel>().text = string.Empty;
				Logger.Assert (false, "error! invaild id = " + _id);
				return;
			}
			
			int id = _id;
			int cardBox = _num;
			
			EIDType _type = Formula_cs.GetIdType(id);
			GameObject _classObject = UICommonUtil.DrawGiftByType(_type, id, cardBox, go.transform.FindChild("gift").gameObject);
			
			_classObject.transform.localPosition = Vector3.zero;
			// The drawn gift is centred in its slot and scaled to 0.8 on x and y.
			_classObject.transform.localScale =  new Vector3(0.8f, 0.8f, 1f);
			UICommonUtil.DisenableSquareCardNum(_classObject);
			
			// The drag target is the item's parent, the grid object, so dragging any item moves
			// the whole list.
			go.transform.GetComponent<UIDragObject>().target = go.transform.parent;
			// Example: a num of 5 shows "x5".
			go.transform.Find ("gift_num").gameObject.GetComponent<UILabel>().text = "x" + cardBox.ToString();
			go.transform.Find ("gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(_type, id);
				}

		public override void CloseByAndroidBackBtn(){
			// The Android back button closes the popup the same way its close button does.
			BackFrame(null, null, string.Empty);
		}
		}
}
