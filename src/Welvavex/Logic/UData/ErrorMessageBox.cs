/*
 * Turns error codes into message boxes whose buttons lead to payment, login, reconnect or resend.
 * One MsgBox overload handles server ErrorCode values directly; the other handles ELogicErrorCode
 * values, returns at once on success, otherwise plays a failure sound and logs before choosing a
 * dialog. The button callbacks either act on frames or post events through IEventFactory. The
 * shared instance is created on first GetInstance call.
 */
using Welvavex.Logic.NetWork;
using ZensaRix.Event;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using ZensaRix.UI;
using ZensaRix.NetWork;
using ZensaRix.MLan;
using ZensaRix.Util;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.NetWork;
namespace Welvavex.Logic.UData
{
	public class ErrorParasBase
	{
		public int paras = 0;
	}

	public class ErrorMessageBox
	{
		private const int PAY_FRAME_ID = 121;
		private const int STAGE_EVENT_SWITCH_TO_LOGIN = 540;
		private const string FAILED_SOUND = "SE_23.ogg";

		/// <summary>
		/// Keeps the argument from the last MsgBox call that passed one; a null argument leaves the
		/// earlier value in place.
		/// </summary>
		private ErrorParasBase paras;

		private static ErrorMessageBox message_box = null;
		public static ErrorMessageBox GetInstance()
		{
			if (message_box == null)
			{
				message_box = new ErrorMessageBox();
			}
			return message_box;
		}

		/// <summary>
		/// 处理服务器返回的错误码
		/// </summary>
		/// <param name="errorMsg"></param>
		/// <param name="showType"></param>
		public void MsgBox(ErrorCode errorMsg, EMsgBoxType showType)
		{
			// TIMEOUT triggers relogin with no dialog, ACCOUNT_LOGIN_REQUIRED shows the
			// eRankNilTarget text and disconnects, and every other code shows its ErrorCodeUtil
			// text in the caller's style.
			switch (errorMsg)
			{
				case ErrorCode.TIMEOUT:
					IGameNetFactory.GetInstance().SetToReLogin();
					break;
				case ErrorCode.ACCOUNT_LOGIN_REQUIRED:
					RequireLogin(ELogicErrorCode.eRankNilTarget);
					break;
				default:
					MessageBox.Show(ErrorCodeUtil.GetErrorString(errorMsg), showType);
					break;
			}
		}

		/// <summary>
		/// 服务器报错提示
		/// </summary>
		/// <param name="code"></param>
		/// <param name="_paras"></param>
		public ELogicErrorCode MsgBox(ELogicErrorCode code, ErrorParasBase _paras = null)
		{
			// Success returns before the sound and log, so it stays silent.
			if (code == ELogicErrorCode.eSucceed)
			{
				return code;
			}

			if (_paras != null)
			{
				paras = _paras;
			}

			SoundMgr.GetInstance().Play(FAILED_SOUND, 0.8f);//音效
			Logger.LogMsg("!!!!Brix"+code.ToString());
			switch (code)
			{
				// Both gem and hero-recruit shortfalls show the same eBuyNoDiamond text with the
				// same payment buttons.
				case ELogicErrorCode.eNotEnoughGem:
					MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond),
									EMsgBoxType.eOkAndCancelBtn,
									OnNotEnoughGemYes,
									OnNotEnoughGemNo);
					break;
				case ELogicErrorCode.eCallHeroCardNotEnoughGold:
					#region 英雄招募钻石不足，提示购买钻石
					MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond),
									EMsgBoxType.eOkAndCancelBtn,
									OnNotEnoughGemYes,
									OnNotEnoughGemNo);
					break;
					#endregion
				case ELogicErrorCode.eSendMsgError:
					// The OK button resends by posting Event_RePrepareOk.
					MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eNetDisconnectr_FATALERRORPING),
									EMsgBoxType.eOkBtn,
									ReSendMsg);
					break;
				case ELogicErrorCode.eNetDisconnect_KICK:
					MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.NET_KICK), EMsgBoxType.eOkBtn, SwitchToLogin);
					break;
				case ELogicErrorCode.eAccountFreeze:
					MessageBox.Show(MLangMgr.Inst().GetText(901063), EMsgBoxType.eOkBtn, SwitchToLogin);
					break;
				case ELogicErrorCode.eNetDisconnectr_ANOMALY:
					MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.NET_ANOMALY), EMsgBoxType.eOkBtn, SwitchToLogin);
					break;
				case ELogicErrorCode.eNetDisconnectr_FATALERROR:
					// Prefers the message sent by the server and falls back to the local
					// fatal-error text when it is null or empty; OK then requests a manual
					// reconnect.
					string errorMessage = global::GateServerConnector.GetInstance().serverMsg;
					if (string.IsNullOrEmpty(errorMessage))
					{
						errorMessage = MLangMgr.Inst().GetInterErrStr(InterErrStrId.NET_FATAL_ERR);
					}
					MessageBox.Show(errorMessage, EMsgBoxType.eOkBtn, OnConnectNet);
					break;
				case ELogicErrorCode.eNetDisconnectr_FATALERRORPING:
					MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.NET_FATAL_ERR_PING), EMsgBoxType.eOkBtn, OnConnectNet);
					break;
				case ELogicErrorCode.eFirstInstall:
					MessageBox.Show(MLangMgr.Inst().GetText(900057), EMsgBoxType.eOkAndCancelBtn, SwitchToLogin);
					break;
				case ELogicErrorCode.eNotEnoughGold:
					MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eNotEnoughGold),
									EMsgBoxType.eOkAndCancelBtn,
									UICommonUtil.OnNotEnoughGold);
					break;
				default:
					MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(code), EMsgBoxType.eTips);
					break;
			}
			// The code is returned unchanged so callers can pass it on.
			return code;
		}

		//没有足够金币回调
		public void OnNotEnoughGoldYes()
		{
		}
		//没有足够金币回调
		public void OnNotEnoughGoldNo()
		{
		}

		public void OnEvolveNeedTenCardsOk()
		{
		}

		public bool onBeKICK()
		{
			// Always reports true after asking the network layer to log in again.
			IGameNetFactory.GetInstance().SetToReLogin();
			return true;
		}

		public void OnConnectNet()
		{
			IEventFactory.GetInstance().SendEvent(new Event_ManualReConnect());
		}

		#region 服务器返回的特殊错误码
		//玩家需要登陆
		public void RequireLogin(ELogicErrorCode code)
		{
			MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(code), EMsgBoxType.eTips);
			IGameNetFactory.GetInstance().DisConnect();
		}

		#endregion

		//重发一次消息
		public void ReSendMsg()
		{
			IEventFactory.GetInstance().SendEvent(new Event_RePrepareOk());
		}
		public void ClearUserDataAfterDataTranform()
		{
		}

		public void SwitchToLogin()
		{
			// The login entry state is reset before the switch event is sent, so the login stage
			// starts from a normal entry.
			StageLogin.GetInstance().ResetEntryData(StageLogin.EntryState.eNormalEntery);

			EventDataBase evnetData = new EventDataBase(STAGE_EVENT_SWITCH_TO_LOGIN);
			Logger.LogMsg(" SwitchToLogin!!! ");
			IEventFactory.GetInstance().SendEvent(evnetData);
		}

		public void OnNotEnoughGemYes()
		{
			// The close type is set only if the frame already exists; BackFrame makes closing the
			// payment frame go back to the previous one.
			PayFrame f = (GUIFrameMgrFactory.GetInstance().GetFrame(PAY_FRAME_ID) as PayFrame);
			if (f != null)
			{
				f.CurrCloseFrameType = CloseFrameType.BackFrame;
			}
			GUIFrameMgrFactory.GetInstance().ForwardFrame(PAY_FRAME_ID,true);
		}
		//没有足够钻石回调
		public void OnNotEnoughGemNo()
		{
		}

	}
}
