/*
 * Runs an age dialog with two modes chosen by ui_type: 0 asks for the player's age and 1 asks for
 * guardian details. OnActive subscribes four button events and shows the panel for the mode, and
 * OnDeactive unsubscribes them. In mode 0, OK registers the age, stores the age group, queries the
 * product list and then the order for the stored product id. In mode 1, OK submits the form. CB
 * unblocks the screen and is passed as the failure callback at every step and as the final
 * callback. Closing opens the birthday frame in mode 0, or the buy-limit frame in its mode 1.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.MLan;
using ZensaRix.Db;
using ZensaRix.Event;
using Welvavex.Logic.UI;
using ZensaRix.Plat;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.UI.Frame
{
	public class AgeJPFrame : GUIFrameDefaultImpl
	{
        /// <summary>
        /// Must be set before activation because OnActive reads it; any value other than 0 or 1
        /// leaves both panels as they were.
        /// </summary>
        public int ui_type = 0;//年龄界面类型 0 获取年龄界面 1 询问家长界面
		public AgeJPFrame(int id): 
			base(id) { }
		
		public override void OnInitOnce()
		{
			base.OnInitOnce();
		}
		
		public override void OnActive()
		{
			base.OnActive();
			
			// These four subscriptions are undone one for one in OnDeactive.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eAgeJPCancel] += this.OnCancel;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += this.OnClose;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eAgeJPOK] += this.OnAgeJPOK;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eAgeWebJPOk] += this.OnAgeWebJPOk;

            if (ui_type == 0)
            {
                GetRoot().transform.Find("SureAge").gameObject.SetActive(true);
                GetRoot().transform.Find("Guardian").gameObject.SetActive(false);
            }
            else if (ui_type == 1)
            {
                GetRoot().transform.Find("SureAge").gameObject.SetActive(false);
                GetRoot().transform.Find("Guardian").gameObject.SetActive(true);
            }
		}
		
		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eAgeJPCancel] -= this.OnCancel;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] -= this.OnClose;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eAgeJPOK] -= this.OnAgeJPOK;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eAgeWebJPOk] -= this.OnAgeWebJPOk;

			base.OnDeactive();
		}
		
		private void OnCancel(GameObject go, UnityEngine.Object obj, string command)
		{
            // Cancel only closes the dialog and opens no follow-up frame.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eAgeJPFrame);
		}

        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eAgeJPFrame);

            if (ui_type == 0)
            {
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eBirthdayJPFrame, null);
            }
            else if (ui_type == 1)
            {
                BuyLimitJPFrame buyLimitJPFrame = GUIFrameMgrFactory.GetInstance().GetFrame(
                                                    (int)GUIFrameID.eBuyLimitJPFrame) as BuyLimitJPFrame;
                // The mode is set before Active so the buy-limit frame opens in its mode 1.
                buyLimitJPFrame.ui_type = 1;
                GUIFrameMgrFactory.GetInstance().Active(
                    (int)GUIFrameID.eBuyLimitJPFrame, null);
            }
        }
		
		private void OnAgeJPOK(GameObject go, UnityEngine.Object obj, string command)
		{
            // The dialog closes at once, while the platform calls keep running behind the blocked
            // screen.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eAgeJPFrame);

            // 获取年龄
            if (ui_type == 0)
            {
                // The block stays until CB runs, which every failure and the last success step
                // call.
                UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eQuickCard);
                PlatformFactory.GetInstance().RegisterAge(false, string.Empty, RegisterAgeSuccess, CB);
            }
            else if (ui_type == 1)         // 完善家长信息
            {
                UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eQuickCard);
                PlatformFactory.GetInstance().Submit(CB, CB);
            }
		}

        private void RegisterAgeSuccess(EventDataBase data)
        {
            // Age group 3 is recorded before the product list is queried.
            PaymentData.GetInstance().Age_group = 3;

            string goodId = PaymentData.GetInstance().Product_id;
            PlatformFactory.GetInstance().QueryProductList(QueryProductListSuccess, CB);
        }

        private void QueryProductListSuccess(EventDataBase data)
        {
            string goodId = PaymentData.GetInstance().Product_id;
            // QueryOrder gets CB for both results, which ends the chain and unblocks the screen.
            PlatformFactory.GetInstance().QueryOrder(goodId, null, CB, CB);
        }

        private void CB(EventDataBase data)
        {
            UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
        }

        private void OnAgeWebJPOk(GameObject go, UnityEngine.Object obj, string command)
        {
            // Reads the config row with id 18 and opens its game_state value in a web view.
            config_info.config_info_data configData = config_info.GetDataById(18);
            UICommonUtil.OpenWebView(configData.game_state);
        }
		
		public override void OnLoadAsset()
		{
            base.OnLoadAsset();

            // The callback is found by the name "OnLoadFinished", which must match the method
            // below.
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync(@"UI/Prefab/Layer_Background/MessageBox_Age.prefab", this, "OnLoadFinished");
        }
		
		private void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            GameObject frameObj = InstantiateFrame(asset.Asset);
            
            SetRoot(frameObj);
            
            return;
        }
		
		public override void OnRelease()
		{
			base.OnRelease();
		}
	}
}
