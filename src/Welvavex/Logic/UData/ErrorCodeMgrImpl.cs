/*
 * Sends each server error code to a handler that shows a message, opens a frame or returns to
 * login. Init subscribes to the "nethint" event, gives every ErrorCode value ShowTips as its
 * default handler and then overrides selected codes. Process finds the handler, wraps the code in
 * a new ErrorCodeParam and calls it. Some handlers read extra context from lastErrorParam, so
 * callers must call SetLastErrorCodeParam with the matching subclass before the code is processed.
 * ErrMgrFact holds the one shared instance.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Db;
using ZensaRix.UI;
using Welvavex.Logic.NetWork.Common;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using ZensaRix.Util;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.NetWork ;

namespace Welvavex.Logic.UData
{
	/// <summary>
	/// Bundles a map cell with its item type and the item_info row found by the cell's id;
	/// cellmapNet must not be null because the constructor reads its id.
	/// </summary>
	public class PropData
	{
		public cellMap cellMapNet;
		public int itemType;
		public item_info.item_info_data itemInfo;
		
		public PropData(cellMap cellmapNet, int itemtype)
		{
			cellMapNet = cellmapNet;
			itemType = itemtype;
			itemInfo = item_info.GetDataById(cellMapNet.id);
		}
	}

	public class ErrorCodeParam
	{
		public ErrorCode errorCode = ErrorCode.OK;
	}

	/// <summary>
	/// Context for handlers of exhausted attempts: costMn is the offered price, buy_cnt and
	/// totalTimes feed the limit check, and cb runs from the purchase dialog; callers supply it
	/// through SetLastErrorCodeParam.
	/// </summary>
	public class ErrorCodeOverTime : ErrorCodeParam
	{
		public int costMn;
		public int totalTimes;
		public int buy_cnt;
		public MessageBox.OnClickMsgBtnCB cb;
		
		public ErrorCode errorCode = ErrorCode.MAP_PVE_OVER_TIMES;
		public ErrorCodeOverTime(int costMn, int buy_cnt, int totalTimes, MessageBox.OnClickMsgBtnCB cb)
		{
			this.costMn = costMn;
			this.buy_cnt = buy_cnt;
			this.totalTimes = totalTimes;
			this.cb = cb;
		}
	}

	/// <summary>
	/// VIP错误码参数
	/// </summary>
	public class VIPErrorCodeParam : ErrorCodeParam
	{
		/// <summary>
		/// 对应的LANG_INFO表ID
		/// </summary>
		public int FunNameID;
		/// <summary>
		/// VIP表对应的字段名
		/// </summary>
		public string FunColName;
	}

	/// <summary>
	/// Creates the manager on first use, and its constructor starts listening for events; ShutDown
	/// removes the listener and handlers and drops the instance, so the next Inst call builds a
	/// fresh one.
	/// </summary>
	public class ErrMgrFact
	{
		static IErrorCodeMgr instance = null;
		public static IErrorCodeMgr Inst()
		{
			if (instance == null)
			{
				instance = new ErrorCodeMgrImpl();
			}
			return instance;
		}

		public static void ShutDown()
		{
			if (instance != null)
			{
				instance.ShutDown();
			}
			instance = null;
		}
	}

	public class ErrorCodeMgrImpl: IErrorCodeMgr
	{
		private const int BATCH_USE_PROP_FRAME_ID = 151;
		private const int PAY_FRAME_ID = 121;
		private const int ENERGY_ITEM_DETAIL_TYPE = 4;

		/// <summary>
		/// Register replaces any existing entry, so the handler registered last for a code is the
		/// one used.
		/// </summary>
		Dictionary<ErrorCode, ErrorCodeCB> codeCBs = new Dictionary<ErrorCode, ErrorCodeCB>();
		public ErrorCodeMgrImpl()
		{
			Init();
		}

		public void Register(ErrorCode errorCode, ErrorCodeCB cbfunc)
		{
			if (codeCBs.ContainsKey(errorCode))
			{
				codeCBs[errorCode] = cbfunc;
			}
			else
			{
				codeCBs.Add(errorCode, cbfunc);
			}
		}

		public void ShutDown()
		{
			EventSystem.Instance().UnregistEventListener("nethint", ErrorCodeCallEvent);
			codeCBs.Clear();
		}

		public ErrorCode Process(ErrorCode errorCode)
		{
			// Init registers every defined enum value, so this branch runs only for numbers
			// outside ErrorCode, such as a cast event value; it warns, asserts and calls no
			// handler.
			if (!codeCBs.ContainsKey(errorCode))
			{
				MessageBox.Show("warning! unknown net errorCode[" + errorCode + "]", EMsgBoxType.eOkBtn);
				Logger.Assert(false, "warning! not callback func found with errorCode[" + errorCode + "] !");
				return errorCode;
			}
			// A new param is built on each call, so handlers that need more context read
			// lastErrorParam instead.
			ErrorCodeParam param = new ErrorCodeParam();
			param.errorCode = errorCode;
			codeCBs[errorCode](param);
			return errorCode;
		}

		/// <summary>
		/// Context for the next handled code; each SetLastErrorCodeParam call overwrites it and
		/// nothing here clears it.
		/// </summary>
		ErrorCodeParam lastErrorParam;

		public void SetLastErrorCodeParam(ErrorCodeParam param)
		{
			lastErrorParam = param;
		}

		public ErrorCodeParam GetLastErrorCodeParam()
		{
			return lastErrorParam;
		}

		public void ErrorCodeCallEvent(EventBase eb)
		{
			// The event's eventValue must hold an ErrorCode number.
			Process((ErrorCode)eb.eventValue);
		}

		private void Init()
		{
			EventSystem.Instance().RegistEventListener("nethint", ErrorCodeCallEvent);
			// Order matters: every code first gets ShowTips, then the calls below replace it for
			// codes that need their own handling.
			foreach (ErrorCode errorcode in Enum.GetValues(typeof(ErrorCode)))
			{
				Register(errorcode, ShowTips);
			}
			Register(ErrorCode.OK, ON_OK);
			Register(ErrorCode.TIMEOUT, ON_TIMEOUT);
			Register(ErrorCode.FAILED, ON_FAILED);
			Register(ErrorCode.VERSION_SERVER_MAINTAIN, ON_VERSION_SERVER_MAINTAIN);
			Register(ErrorCode.ACCOUNT_LOGIN_MULTI_LOGIN, ON_ACCOUNT_LOGIN_MULTI_LOGIN);
			Register(ErrorCode.ACCOUNT_LOGIN_REQUIRED, ON_ACCOUNT_LOGIN_REQUIRED);
			Register(ErrorCode.MAP_PVP_NO_PVP_COUNT, ON_MAP_PVP_NO_PVP_COUNT);
			Register(ErrorCode.MAP_PVE_PASS_ONE_KEY_NO_ENERGY, ON_MAP_PVE_NOT_ENOUGH_ENERGY);
			Register(ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD, NOT_ENOUGH_GOLD);
			Register(ErrorCode.MAP_PVP_BUY_TIMES_NO_DIAMOND, NOT_ENOUGH_DIAMOND);
			Register(ErrorCode.ARENA_RANK_FIGHT_TIMES_USE_UP, ON_ARENA_RANK_FIGHT_TIMES_USE_UP);
			Register(ErrorCode.MAP_PVE_PASS_ONE_KEY_TIMES_NO_VIP, MAP_PVE_PASS_ONE_KEY_TIMES_NO_VIP);
			Register(ErrorCode.ARENA_RESET_NO_VIP_LEVEL, ARENA_RESET_NO_VIP_LEVEL);
			Register(ErrorCode.TREA_PACKAGE_FULL, ON_TREA_PACKAGE_FULL);
			Register(ErrorCode.PROP_PACKAGE_FULL, ON_PROP_PACKAGE_FULL);
			Register(ErrorCode.EQPT_CHIP_PACKAGE_FULL, ON_EQPT_CHIP_PACKAGE_FULL);
			Register(ErrorCode.EQPT_PACKAGE_FULL, ON_EQPT_PACKAGE_FULL);
			Register(ErrorCode.MAP_PVP_BUY_TIMES_LIMITED, ON_MAP_PVP_BUY_TIMES_LIMITED);
		}

		/// <summary>
		/// PVP可用刷新次数不足处理
		/// </summary>
		/// <param name="param"></param>
		private void ON_MAP_PVP_BUY_TIMES_LIMITED(ErrorCodeParam param)
		{
			string str_Title = string.Empty;
			string str_OkBtn = string.Empty;
			string str_CancelBtn = string.Empty;

			//判断VIP等级是否满足条件
			VIPData.GetInstance().GetVipFrameText(101171, LocalUserData.GetInstance().pvpRemainCount.buyTimes, ref str_Title, ref str_OkBtn, ref str_CancelBtn);

			// The title and button labels come from VIPData through the ref strings, using 101171
			// and the current PVP buy count; PayFrame.ClickOK is passed as the button callback.
			MessageBox.Show(str_Title, EMsgBoxType.eOkAndCancelBtn, PayFrame.ClickOK, null, str_CancelBtn, str_OkBtn);
		}

		/// <summary>
		/// 依据服务器错误码获取消息内容ID
		/// </summary>
		/// <param name="serverErrorCode"></param>
		/// <returns></returns>
		private int GetLangInfoIdByErrorCode(ErrorCode serverErrorCode)
		{
			// Logs the code, then returns its lang_info_id from lang_server_code_info, or 0 with a
			// warning when no row exists.
			Logger.LogWarning("errorCode:" + (int)serverErrorCode);
			var errCodeData = lang_server_code_info.GetDataById((int)serverErrorCode);
			if (null == errCodeData)
			{
				Logger.LogWarning("error! can't find lang_server_code_info errorCode:" + (int)serverErrorCode);
				return 0;
			}

			return errCodeData.lang_info_id;
		}

		private void ShowTips(ErrorCodeParam param)
		{
			// The tip appears only when the looked-up text is non-empty, so a code without text
			// shows nothing.
			string tipsWord = MLangMgr.Inst().GetText(GetLangInfoIdByErrorCode(param.errorCode));
			if (!string.IsNullOrEmpty(tipsWord))
			{
				MessageBox.Show(tipsWord, EMsgBoxType.eTips);
			}
		}

		private void ON_OK(ErrorCodeParam param)
		{

		}

		private void ON_EQPT_SELL_1KEY_NO_AVAILABLE_EQPT(ErrorCodeParam param)
		{
			MessageBox.Show(MLangMgr.Inst().GetText(70219), EMsgBoxType.eTips);
		}

		private void ON_TREA_PACKAGE_FULL(ErrorCodeParam param)
		{
			EquipTools.GetInstance().ShowEquipPop(EPackType.eMaterialTabIndex);
		}

		private void ON_PROP_PACKAGE_FULL(ErrorCodeParam param)
		{
			EquipTools.GetInstance().ShowEquipPop(EPackType.epropsTabIndex);
		}

		private void ON_EQPT_CHIP_PACKAGE_FULL(ErrorCodeParam param)
		{
			EquipTools.GetInstance().ShowEquipPop(EPackType.eDrawingsTabIndex);
		}

		private void ON_EQPT_PACKAGE_FULL(ErrorCodeParam param)
		{
			EquipTools.GetInstance().ShowEquipPop(EPackType.eEquipmentTabIndex);
		}

		/// <summary>
		/// 竞技场重置次数不足，VIP等级不满足条件
		/// </summary>
		/// <param name="param"></param>
		private void ARENA_RESET_NO_VIP_LEVEL(ErrorCodeParam param)
		{
			string needLevel = string.Empty;
			// The tip appears only when VIPLevelLimit reports a limit for "arena_cd" and fills
			// needLevel; the code's text is then formatted with that level and the 101167 text.
			if (VIPData.GetInstance().VIPLevelLimit("arena_cd", ref needLevel))
			{
				string AreanRestMessage = MLangMgr.Inst().GetText(101167);
				int langInfoId = GetLangInfoIdByErrorCode(param.errorCode);
				string showWord = MLangMgr.Inst().GetTextById(langInfoId, needLevel, AreanRestMessage);
				MessageBox.Show(showWord, EMsgBoxType.eTips);
			}
		}

		/// <summary>
		/// PVE扫荡次数不足，VIP等级不满足条件
		/// </summary>
		/// <param name="param"></param>
		private void MAP_PVE_PASS_ONE_KEY_TIMES_NO_VIP(ErrorCodeParam param)
		{
			// Needs a VIPErrorCodeParam set through SetLastErrorCodeParam: FunColName selects the
			// VIP column and FunNameID the inserted feature name; with any other param or none,
			// the as-cast yields null and nothing is shown.
			VIPErrorCodeParam needLevelData = lastErrorParam as VIPErrorCodeParam;
			string needLevel = string.Empty;
			if (null != needLevelData && VIPData.GetInstance().VIPLevelLimit(needLevelData.FunColName, ref needLevel))
			{
				string SweepMessage = MLangMgr.Inst().GetText(needLevelData.FunNameID);
				int langInfoId = GetLangInfoIdByErrorCode(param.errorCode);
				string showWord = MLangMgr.Inst().GetTextById(langInfoId, needLevel, SweepMessage);
				MessageBox.Show(showWord, EMsgBoxType.eTips);
			}
		}

		private void ON_MAP_PVE_PASS_ONE_KEY_NO_ENERGY(ErrorCodeParam param)
		{
			UICommonUtil.OnBuyPower(null, null, string.Empty);
		}

		private void ON_TIMEOUT(ErrorCodeParam param)
		{
			MessageBox.Show(MLangMgr.Inst().GetText(GetLangInfoIdByErrorCode(param.errorCode)), EMsgBoxType.eTips);
			// Shows the code's text, then sends the socket client back to login.
			SocketClientEventHelper.GetInstance().SetToLogin();
		}

		private void ON_FAILED(ErrorCodeParam param)
		{
			SocketClientEventHelper.GetInstance().SetToLogin();
		}

		private void ON_TOOBUSY(ErrorCodeParam param)
		{
			MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eNetDisconnectr_FATALERROR), EMsgBoxType.eTips);
		}

		private void ON_VERSION_SERVER_MAINTAIN(ErrorCodeParam param)
		{
			MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.SERVER_MAINTAIN), EMsgBoxType.eOkBtn);
		}

		private void ON_ACCOUNT_LOGIN_MULTI_LOGIN(ErrorCodeParam param)
		{
			MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.MULTI_LOGIN), EMsgBoxType.eOkBtn);
		}

		private void ON_ACCOUNT_LOGIN_REQUIRED(ErrorCodeParam param)
		{
			MessageBox.Show(MLangMgr.Inst().GetText(GetLangInfoIdByErrorCode(param.errorCode)), EMsgBoxType.eTips);
			IGameNetFactory.GetInstance().DisConnect();
		}

		private void ON_ARENA_RANK_FIGHT_TIMES_USE_UP(ErrorCodeParam param)
		{
			// The last param must be an ErrorCodeOverTime, or the direct cast throws; for example,
			// buy_cnt 4 with totalTimes 3 shows the over-times tip, while buy_cnt 2 with
			// totalTimes 3 offers a purchase at costMn and passes cb to the dialog.
			ErrorCodeOverTime overTimes = (ErrorCodeOverTime)GetLastErrorCodeParam();
			if (overTimes.buy_cnt > overTimes.totalTimes)
			{
				MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePveOverTimes), EMsgBoxType.eTips);
			}
			else
			{
				MessageBox.Show(MLangMgr.Inst().GetTextById(70186, overTimes.costMn.ToString()), EMsgBoxType.eOkAndCancelBtn, overTimes.cb);
			}
		}

		private void ON_MAP_PVP_NO_PVP_COUNT(ErrorCodeParam param)
		{
			ErrorCodeOverTime overTimes = (ErrorCodeOverTime)GetLastErrorCodeParam();
			string message = string.Empty;
			// GetBuyPvpTimeMes fills the message, and its result chooses between a confirm dialog
			// wired to the last param's cb and a plain tip.
			if (Formula_cs.GetBuyPvpTimeMes(ref message))
			{
				MessageBox.Show(message, EMsgBoxType.eOkAndCancelBtn, overTimes.cb);
			}
			else
			{
				MessageBox.Show(message, EMsgBoxType.eTips);
			}
		}

		private void ON_MAP_PVE_NOT_ENOUGH_ENERGY(ErrorCodeParam param)
		{
			// 使用背包中体力卡
			List<item_info.item_info_data> item_list = Formula_cs.GetItemListByDetailType(ENERGY_ITEM_DETAIL_TYPE);
			// Walks the energy items from the end of the list and opens the batch-use frame for
			// the first one the player owns; with items A, B, C where A and C are owned, C is
			// chosen. Only when none is owned does it fall back to buying energy.
			for(int i=item_list.Count-1;i>=0;i--)
			{
				if (LocalUserData.GetInstance().mPlayerPackageData.proppackage.ContainsKey(item_list[i].id))
				{
					// pdata is set before ShowModal so the frame opens on that package entry.
					BatchUsePropFram frame = GUIFrameMgrFactory.GetInstance().GetFrame(BATCH_USE_PROP_FRAME_ID) as BatchUsePropFram;
					frame.pdata = LocalUserData.GetInstance().mPlayerPackageData.proppackage[item_list[i].id];
					GUIFrameMgrFactory.GetInstance().ShowModal(BATCH_USE_PROP_FRAME_ID);
					return;
				}
			}
			UICommonUtil.OnBuyPower(null, null, string.Empty);
		}

		private void NOT_ENOUGH_DIAMOND(ErrorCodeParam param)
		{
			// Confirming opens the payment frame through OnNotEnoughGemYes.
			MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond),
				EMsgBoxType.eOkAndCancelBtn,
				OnNotEnoughGemYes,
				OnNotEnoughGemNo);
		}

		public void OnNotEnoughGemYes()
		{
			GUIFrameMgrFactory.GetInstance().Active(PAY_FRAME_ID);
		}

		public void OnNotEnoughGemNo()
		{

		}

		private void NOT_ENOUGH_GOLD(ErrorCodeParam param)
		{
			UICommonUtil.OnBuyGoldByMode();
		}

		private void ON_CARD_UPGRADE_CARD_UNEXIST(ErrorCodeParam param)
		{
			MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eCardUpgradeCardUnexist), EMsgBoxType.eTips);
		}
	}
}
