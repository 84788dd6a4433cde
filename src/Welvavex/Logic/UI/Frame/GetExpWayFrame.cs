/*
 * Offers three shortcuts from this frame to other features, plus a close button that returns to
 * the previous frame. The prefab loads synchronously inside OnLoadAsset, so the root exists before
 * OnActive runs. Each shortcut first checks that its feature is unlocked, then calls
 * Bottom4FrameStack(true) and forwards to frame 2. The gacha and activity shortcuts then forward
 * to their own frame. The shop shortcut instead requests shop data or announces the cached data.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Res;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	public class GetExpWayFrame :  GUIFrameDefaultImpl
	{
		public  GetExpWayFrame(int id):base(id)
		{
		}
		
		/// <summary>
		/// Every subscription added here has a matching removal in OnDeactive. Without it, the
		/// handler would stay attached to the shared GUIEventMgr.funcs table and keep receiving
		/// events.
		/// </summary>
		public override void OnActive ()
		{
			base.OnActive ();
			//点击点亮图标切换界面方式
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGetExp2Activity] += GotoActivity;
			//点击转蛋图标切换界面方式
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGetExp2Gacha] += GotoGacha;
			//点击商店图标切换界面方式
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGetExp2LuckyShop] += GotoShop;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += FormBack;
		}
		
		public override void OnDeactive ()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGetExp2Activity] -= GotoActivity;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGetExp2Gacha] -= GotoGacha;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGetExp2LuckyShop] -= GotoShop;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] -= FormBack;
			base.OnDeactive ();
		}

		public override void OnLoadAsset ()
		{
			base.OnLoadAsset ();
			// The name argument is empty because OnLoadFinished does not read it. The root is set
			// before OnLoadAsset returns.
			this.OnLoadFinished (string.Empty, IResFact.Inst ().LoadAssetImmediately ("UI/Prefab/Layer_Background/GetExpWay.prefab"));
		}

		public void OnLoadFinished (string name, AssetRef ass)
		{
			GameObject frameGo = this.InstantiateFrame (ass.Asset);
			this.SetRoot (frameGo);
		}

		/// <summary>
		/// 返回
		/// </summary>
		/// <param name="btnGo">Button go.</param>
		/// <param name="obj">Object.</param>
		/// <param name="command">Command.</param>
		public void FormBack(GameObject btnGo, Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance ().BackFrame ();
		}

		/// <summary>
		/// 切换至转蛋界面
		/// </summary>
		/// <param name="btnGo">Button go.</param>
		/// <param name="obj">Object.</param>
		/// <param name="command">Command.</param>
		public void GotoGacha (GameObject btnGo, Object obj, string command)
		{
			//判断开启
			if (LocalUserData.GetInstance ().GetMainFeatureStatus (EMainFeature.eGacha, true)) {
				// When the feature check fails nothing happens, and the player stays on this
				// frame.
				GUIFrameMgrFactory.GetInstance ().Bottom4FrameStack (true);
				GUIFrameMgrFactory.GetInstance ().ForwardFrame (2);
				GUIFrameMgrFactory.GetInstance ().ForwardFrame (39, false);
			}
		}
		/// <summary>
		/// 切换至活动界面
		/// </summary>
		/// <param name="btnGo">Button go.</param>
		/// <param name="obj">Object.</param>
		/// <param name="command">Command.</param>
		public void GotoActivity (GameObject btnGo, Object obj, string command)
		{	
			if (UICommonUtil.UnlockNewFeature (EHomeFeature.eRuneInstance, true)) {
				GUIFrameMgrFactory.GetInstance ().Bottom4FrameStack (true);
				GUIFrameMgrFactory.GetInstance ().ForwardFrame (2);
				GUIFrameMgrFactory.GetInstance ().ForwardFrame (114, false);
			}
		}
		/// <summary>
		/// 切换至商店界面
		/// </summary>
		/// <param name="btnGo">Button go.</param>
		/// <param name="obj">Object.</param>
		/// <param name="command">Command.</param>
		public void GotoShop (GameObject btnGo, Object obj, string command)
		{	//判断功能开启
			if (UICommonUtil.UnlockNewFeature (EHomeFeature.eHomeShop, true)) {
				GUIFrameMgrFactory.GetInstance ().Bottom4FrameStack (true);
				GUIFrameMgrFactory.GetInstance ().ForwardFrame (2);
				//判断是否首次点击功能
				if (LocalUserData.GetInstance ().IsFirstClickFeature (EHomeFeature.eHomeShop)) {
					// Frame 2, forwarded just above, is fetched as a HomeFrame so its new-feature
					// halo can be cleared on the first shop click.
					HomeFrame mainFrame = GUIFrameMgrFactory.GetInstance ().GetFrame (2) as HomeFrame;
					//清除功能光圈
					mainFrame.ClearNewFeatureHalo ();
				}
				// Without a mysterious-shop entry in arenshop, the data is requested through
				// NetWork.arenaHandler. Otherwise an Event_ArenaDataChanged with the same two
				// arguments is sent.
				if (!LocalUserData.GetInstance ().arenshop.ContainsKey ((int)ShopType.eMysterious)) {
					NetWork.arenaHandler.ShowRankList (0, (int)ShopType.eMysterious);
				} else {
					ZensaRix.Event.IEventFactory.GetInstance ().SendEvent (
				new Util.Event_ArenaDataChanged (0, (int)ShopType.eMysterious));
				}
			}
		}
	}
}
