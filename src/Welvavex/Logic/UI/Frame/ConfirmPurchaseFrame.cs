/*
 * Runs a purchase confirmation dialog for home goods. The caller fills it through UpdateUI.
 * OnActive hooks the OK, cancel and disclaimer buttons into GUIEventMgr, and OnDeactive unhooks
 * them. On OK, gold and energy purchases send a server request and handle the reply in a callback,
 * while the dialog closes at once without waiting. Closing either goes back one frame or, in show
 * mode, deactivates this frame by id and clears the mode.
 */
using System.Collections.Generic;
using UnityEngine;
using ZensaRix;
		 using ZensaRix.Res;
		 using ZensaRix.Time;
		 using ZensaRix.UI;
		 using ZensaRix.Util;
		 using ZensaRix.Event;
		 using ZensaRix.MLan;
		 using ZensaRix.NetWork;
		 using ZensaRix.Db;
		 using Welvavex.Logic.Util;
		 using Welvavex.Logic.UData;
		 using Welvavex.Logic.NetWork;
namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Purchase confirmation dialog; UpdateUI stores the goods type, price and count that OnOK
	/// later acts on. is_show_mode picks how the frame is closed.
	/// </summary>
	public class ConfirmPurchaseFrame : GUIFrameDefaultImpl
	{
		/// <summary>
		/// OnOK reads type to choose which purchase to make, so UpdateUI must run before OK is
		/// pressed.
		/// </summary>
		private EHomeGoodType type;
		private int price;
		private int count;
		private int buyIndex;
		/// <summary>
		/// count is only displayed. buyMaxIndex is also read later by the gold reply's no-chance
		/// message.
		/// </summary>
		private int buyMaxIndex;
		/// <summary>
		/// Public so the opener can set it. True closes the dialog by deactivating this frame's id;
		/// false goes back one frame. Both close paths reset it to false.
		/// </summary>
		public bool is_show_mode = false;

		public ConfirmPurchaseFrame(int id)
			: base(id)
		{
		}

		public override void OnActive()
		{
			base.OnActive();
			// Two different button events both cancel. Each += here has a matching -= in
			// OnDeactive, so handlers do not pile up over repeated activations.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyBoxJPOKCancel] += OnCancel;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyNo] += OnCancel;


			GUIEventMgr.funcs[(int)GUIFrameEventID.eShowDisclaimer] += OnShowDisclaimer;

			GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyYes] += OnOK;
		}

		override public void OnDeactive()
		{
			base.OnDeactive();

			GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyBoxJPOKCancel] -= OnCancel;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyNo] -= OnCancel;

			GUIEventMgr.funcs[(int)GUIFrameEventID.eShowDisclaimer] -= OnShowDisclaimer;

			GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyYes] -= OnOK;
		}

		
		private void OnShowDisclaimer(GameObject go, Object obj, string command)
		{
			// Opens the game_state text of the ePrivateInfo config entry in a web view.
			config_info.config_info_data configData = config_info.GetDataById((int)EConfigId.ePrivateInfo);
			UICommonUtil.OpenWebView(configData.game_state);
		}
		
		override public void OnLoadAsset()
		{
			base.OnLoadAsset();
			// The root exists only after OnLoadFinished runs, so a UpdateUI call made earlier only
			// stores the fields.
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BuyBox_JP.prefab", this, "OnLoadFinished");
		}
		//----===========================================刷新UI界面============================
		public  void UpdateUI(EHomeGoodType _type, int _price, int _count, int current, int sum)
		{
			type = _type;
			price = _price;
			count = _count;
			buyIndex = current;
			buyMaxIndex = sum;
			
			string title = string.Empty;
			// Goods types without a case here leave the title empty.
			switch(type)
			{
				case EHomeGoodType.eBuyPower:
				{
					title = MLangMgr.Inst().GetText((int)EMLanText.ePowerText);
					break;
				}
				case EHomeGoodType.eBuyGold:
				{
					title = MLangMgr.Inst().GetText((int)EMLanText.eGoldText);
					break;
				}

				case EHomeGoodType.eBuyPveChallenge:
				{
					title = MLangMgr.Inst().GetText((int)EMLanText.ePVEActiveTimes);
					break;
				}
				case EHomeGoodType.eBuyPvpChallenge:
				{
					title = MLangMgr.Inst().GetText((int)EMLanText.ePVPActiveTimes);
					break;
				}
				case EHomeGoodType.eBuyResPvpChallenge://大乱斗-挑战精力
				{
					title = MLangMgr.Inst().GetText((int)EMLanText.eResPvpActiveTimes);
					break;
				}

				default:
					break;
			}

			// The fields are stored before this check, so OnOK still acts correctly when the frame
			// has no root yet.
			if (null == GetRoot())
			{
				return;
			}
			GetRoot().transform.Find("Buy_title").gameObject.GetComponent<UILabel>().text = title;

			GetRoot().transform.Find("Buy/num1").gameObject.GetComponent<UILabel>().text = current.ToString();
			// Remaining purchases shown, e.g. sum 5 and current 2 shows 3.
			GetRoot().transform.Find("Buy/num2").gameObject.GetComponent<UILabel>().text = (buyMaxIndex - buyIndex).ToString();
			// The goods type itself is used as the text id, with price and count filled into its
			// placeholders.
			GetRoot().transform.Find("Buy/Label_in").gameObject.GetComponent<UILabel>().text  = MLangMgr.Inst().GetTextById((int)_type, new string[] { price.ToString(), count.ToString() });
			string text = MLangMgr.Inst().GetTextById((int)EMLanText.eBuyText5, new string[] {price.ToString(), MLangMgr.Inst().GetText((int)EMLanText.eCoin)});
			GetRoot().transform.Find("Buy/Label_in01").gameObject.GetComponent<UILabel>().text = text;
		}
		//--------------点击确认方法
		private void OnOK(GameObject go, Object obj, string command)
		{
			// The mode is copied now because Deactive below resets is_show_mode before the server
			// reply arrives.
			bool close = is_show_mode;


			// Only gold, the brawl challenge and energy do anything here. The other types, such as
			// the PVE and PVP challenges, just close the dialog.
			if(type == EHomeGoodType.eBuyGold)
			{
				// Blocks input while the request is in flight; each reply branch that unblocks the
				// screen does so before showing anything.
				UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);//加载转菊花
				CTSbuyGold _gold = new CTSbuyGold();
				// The reply is parsed into STCbuyGold, and the branches below choose what to do by
				// its code.
				SocketClient.ShareInstance().SendMsg(_gold, delegate(SimpleJson.JsonObject jd) //发送协议购买返回错误码
				                                     {
					STCbuyGold st = new STCbuyGold();
					st.Parse(jd);
					if(st.code == ErrorCode.OK)
					{
						UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
						// Local balances are updated from the server reply before the UI refresh
						// reads them.
						LocalUserData.GetInstance().UpdateShopStatus(st.Shop);
						
						updataUIMeta(null);
						// The amount shown as received is the server's gold_quantity, not the
						// local price or count.
						ShowGetGiftFrame(EMoneyType.eGold, st.Shop.gold_quantity);
					}
					else if(st.code == ErrorCode.MAP_PVP_BUY_TIMES_NO_DIAMOND)
					{
						UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
						string str = Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond);
						MessageBox.Show(str, EMsgBoxType.eOkAndCancelBtn,
						                delegate()
						                {
							// Uses the captured close, so the pay frame closes the same way this
							// dialog was opened.
							PayFrame.OpenPayFrame(CloseFrameType.BackFrame, close);//跳去充值界面进行充值
						}, null, string.Empty, string.Empty, false);
					}
					else if(st.code == ErrorCode.HOME_SHOP_GOLD_NO_CHANCE)
					{
						string goldText = MLangMgr.Inst().GetText((int)EMLanText.eGoldText);
						// The gold text fills the first and third placeholders, and buyMaxIndex
						// (the sum passed to UpdateUI) fills the second.
						string str = MLangMgr.Inst().GetTextById((int)EMLanText.eBuyText6, new string[]{goldText, buyMaxIndex.ToString(), goldText});
						string buttonContent1 = MLangMgr.Inst().GetText((int)EMLanText.eCharge);
						string content = buttonContent1;
						MessageBox.Show(str, EMsgBoxType.eOkAndCancelBtn,
						                PayFrame.ClickOK, null, string.Empty, content, false);
					}
					else
					{
						// Any other code is dispatched as a network hint.
						EventSystem.Instance().DispatchEvent("nethint", st.code);
					}
				});
			}
			else if(type == EHomeGoodType.eBuyResPvpChallenge)
			{
				// Purchase for this type is handled elsewhere and no request is sent from here.
				MapHandler.OnDetermineBuyPVPTimesYes();
			}
			else if(type == EHomeGoodType.eBuyPower)
			{
				UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);//加载转菊花
				CTSbuyEnergy _energy = new CTSbuyEnergy();
				SocketClient.ShareInstance().SendMsg (_energy, delegate(SimpleJson.JsonObject jd) //发送给购买协议和购买到返回码赋值
				{	
					STCbuyEnergy st = new STCbuyEnergy();
					st.Parse(jd);
					if(st.code == ErrorCode.OK)
					{
						UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
						LocalUserData.GetInstance().UpdateShopStatus(st.Shop);///更新本地数字--------------
						updataUIMeta(null);///更新ui界面
						ShowGetGiftFrame(EMoneyType.eEnergy,st.Shop.energy_quantity);
					}
					else if(st.code == ErrorCode.MAP_PVP_BUY_TIMES_NO_DIAMOND)
					{
						UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
						string str = Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond);
						MessageBox.Show(str, EMsgBoxType.eOkAndCancelBtn,
						                delegate()
						                {
							// Unlike the gold path, energy always opens the pay frame with
							// DeActive and true, whatever the show mode.
							PayFrame.OpenPayFrame(CloseFrameType.DeActive, true);//跳去充值界面进行充值
						}, null, string.Empty, string.Empty, false);
					}
					else
					{
						EventSystem.Instance().DispatchEvent("nethint", st.code);
					}
				});
			}
			// The dialog closes immediately; server replies arrive after it is gone, so the reply
			// handlers must not touch this frame's UI.
			Deactive(null);
		}

		/// <summary>
		/// Wraps one currency and its amount into the two parallel one-item lists that
		/// ForwardGetGiftFrame takes.
		/// </summary>
		private static void ShowGetGiftFrame(EMoneyType type, int Count)
		{
			List<int> type_s = new List<int>();
			List<int> counts = new List<int>();

			type_s.Add((int)type);
			counts.Add(Count);
			UICommonUtil.ForwardGetGiftFrame(type_s, counts);
		}
		/// <summary>
		/// Asks other screens to refresh gold and diamond balances through the shared callback, if
		/// one is registered.
		/// </summary>
		public  void updataUIMeta(EventBase eb)
		{
			//从新刷新金币和星石---------------
			if (GUIEventMgr.EventRefreshUIAfterBuyCB != null)
			{
				GUIEventMgr.EventRefreshUIAfterBuyCB();
			}
		}
		//============================================取消方法 回掉
		public void Deactive(EventBase eb)
		{
			// Uses the same two-way close as OnCancel.
			if (is_show_mode)
			{
				GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eConfirmPurchaseFrame, true);
				is_show_mode = false;
			}
			else
			{
				GUIFrameMgrFactory.GetInstance().BackFrame();
			}
		}
		private void OnCancel(GameObject go, Object obj, string command)
		{
			if (is_show_mode)
			{
				GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eConfirmPurchaseFrame, true);
				is_show_mode = false;
			}
			else
			{
				GUIFrameMgrFactory.GetInstance().BackFrame();
			}
		}
		/////--------------------帧--------------------------------
		private void OnLoadFinished(string name, AssetRef asset)
		{
			// The asset gets a reference before it is instantiated as this frame's root.
			asset.AddRef();
			GameObject go = InstantiateFrame(asset.Asset);
			SetRoot(go);
		}

		/// <summary>
		/// The Android back button behaves as cancel.
		/// </summary>
		public override void CloseByAndroidBackBtn()
		{
			OnCancel(null, null, string.Empty);
		}
	}
}
