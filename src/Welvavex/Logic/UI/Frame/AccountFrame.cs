/*
 * Collects an account name and password from the Account prefab and hands them to StageLogin.
 * Loading instantiates the prefab synchronously and caches the two input labels. While active, the
 * frame listens for enter-game, register and the event in slot 128, which steps back to the
 * previous frame. Entering the game passes both texts to LoginAccount together with
 * AgentRegisterAccount, which runs the same registration path as the register button.
 */
using System;

using UnityEngine;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;

using ZensaRix.Db;

namespace Welvavex.Logic.UI.Frame
{
	public class AccountFrame : GUIFrameDefaultImpl
	{

		/// <summary>
		/// Both labels are set only in OnLoadFinished, so the enter and register handlers depend on
		/// the asset having loaded first.
		/// </summary>
		UILabel lab_account;
		UILabel lab_password;
		
		BoxCollider enterBtnCollider;

		public AccountFrame(int id)
		: base(id)
		{
		}
				
		public override void OnActive ()
		{			
		    base.OnActive();
			
			GUIEventMgr.funcs[(int)GUIFrameEventID.eAccountEntryGame] += new GUIEventMgr.EventFunction(OnEntryGame);
			// This slot is indexed by the number 128 directly, and OnDeactive must remove the same
			// method from the same slot.
			GUIEventMgr.funcs[128] += new GUIEventMgr.EventFunction(OnLoginfirst);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginRegister] += new GUIEventMgr.EventFunction(OnRegisterAccount);
		}
		
		public override void OnDeactive ()
		{			
		    base.OnDeactive();
			
			GUIEventMgr.funcs[(int)GUIFrameEventID.eAccountEntryGame] -= new GUIEventMgr.EventFunction(OnEntryGame);
			GUIEventMgr.funcs[128] -= new GUIEventMgr.EventFunction(OnLoginfirst);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginRegister] -= new GUIEventMgr.EventFunction(OnRegisterAccount);
		}
		
		///常override.OnLoadAsset实现加载资源。
		public override void OnLoadAsset ()
		{		
			base.OnLoadAsset();			
			
			
			OnLoadFinished(string.Empty,IResFact.Inst().LoadAssetImmediately("UI/Prefab/Login/Account.prefab",true));
		}
		private void OnLoadFinished(string name, AssetRef asset)
		{
			GameObject frame_panel = GameObject.Instantiate(asset.Asset,Vector3.zero,Quaternion.identity) as GameObject;
			SetRoot(frame_panel);

			lab_account = frame_panel.transform.FindChild("account/LabelInput/Label").gameObject.GetComponent<UILabel>();
			lab_password = frame_panel.transform.FindChild("password/Label").gameObject.GetComponent<UILabel>();
			
			SetAdaptType(GUIAssetType.EAdaptType.EAT_LONG_EDGE);
		}

		public override void OnRelease ()
		{			
		    base.OnRelease();
		}

		private void OnLoginfirst(GameObject go, UnityEngine.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}
		/// <summary>
		/// 进入游戏.
		/// </summary>
		/// <param name="go">
		/// A <see cref="GameObject"/>
		/// </param>
		/// <param name="obj">
		/// A <see cref="UnityEngine.Object"/>
		/// </param>
		/// <param name="command">
		/// A <see cref="System.String"/>
		/// </param>
		private void OnEntryGame(GameObject go, UnityEngine.Object obj, string command)
		{			
			string account = lab_account.text;
			string password = lab_password.text;

			// AgentRegisterAccount is handed over as a callback; when it runs it reads the labels
			// again, so it uses whatever text they hold at that time.
			StageLogin.GetInstance().LoginAccount(account , password , AgentRegisterAccount);
		}

		public void AgentRegisterAccount()
		{
			// OnRegisterAccount reads nothing from its parameters, so null and an empty command
			// are enough here.
			OnRegisterAccount(null, null, string.Empty);
		}

		/// <summary>
		/// 注册账户.
		/// </summary>
		/// <param name="go">
		/// A <see cref="GameObject"/>
		/// </param>
		/// <param name="obj">
		/// A <see cref="UnityEngine.Object"/>
		/// </param>
		/// <param name="command">
		/// A <see cref="System.String"/>
		/// </param>
		private void OnRegisterAccount(GameObject go, UnityEngine.Object obj, string command)
		{			
			string account = lab_account.text;
			string password = lab_password.text;

            Logger.LogMsg(" Register  " + account);

			StageLogin.GetInstance().RegisterAccount(account , password);
		}
	}                                                            
}
