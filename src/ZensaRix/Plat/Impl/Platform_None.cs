/*
 * Implements IPlatform as an inert fallback with no external service behind it. Lifecycle, logout,
 * payment, product, order, balance, history, submit and age methods do nothing and never invoke
 * the callbacks they receive; Login alone calls back, and does so at once. Both name getters
 * return the same fixed string, GetPlatformResource returns an empty string for any resType, and
 * IsRegister and Is3rdParty report false. Product_None adds nothing to Product.
 */
using ZensaRix.Event;
using ZensaRix.NetWork;
using ZensaRix.Plat;
using ZensaRix.Util;
using System.Collections.Generic;

namespace ZensaRix.Plat.Impl
{
	public class Platform_None :IPlatform
	{
		public Platform_None()
		{
			return;
		}

		public void Start()
		{
			return;
		}

		public void Shutdown()
		{
			return;
		}

		public void Login(Bool_EventDataBase cb)
		{
			// The callback runs synchronously on the caller's stack with null data, and a null cb
			// would throw a NullReferenceException here.
			cb(null);
            return;
		}

		public void RegisterLogoutCB(Void_Void cb)
		{
            return;
		}

        public string GetCodeName()
        {
            return "original";
        }

        public string GetPlatformResource(int resType)
        {
            return string.Empty;
        }

        public void PaymentRequest(EventDataBase requestData, Void_EventDataBase responseCB)
        {
        }

        public void RequestProductData(List <Product>products, RequestProductCB responseCB)
        {
        }

        public CTSloginAccount GetLoginAccountData()
        {
            // Builds a new account on each call: the OS comes from the global Device class, the
            // password is a fixed value, and the client id is read from the LocalUserData
            // singleton at call time.
            CTSloginAccount account = new CTSloginAccount();
            account.Os = global::Device.OS;
            account.Password = "1";
            account.Device.clientID = Welvavex.Logic.UData.LocalUserData.GetInstance().clientIdPush;
            return account;
        }

        public string GetPlatformName()
        {
            return "original";
        }

        public EventDataBase GetBuySendData(int amount, string orderID, int iorderID, string title, int areaId, int goodsid)
        {
            // No buy payload is built here, so callers receive null whatever the arguments.
            return null;
        }

        public bool Is3rdParty()
        {
            return false;
        }

        public void Logout()
        {
        }


        public void ClearUserDataAfterDataTranform()
        {
        }

        public void ConfirmPurchaseTransaction(Void_EventDataBase confirm_s_n_CB, Void_EventDataBase confirm_f_CB, Void_EventDataBase restore_s_CB, Void_EventDataBase restore_f_CB)
        {
        }

        public void Purchase(string product_id)
        {
        }

        public void QueryProductList(Void_EventDataBase success_CB, Void_EventDataBase fail_CB)
        {
        }

        public void QueryOrder(string product_id, Void_EventDataBase A, Void_EventDataBase B, Void_EventDataBase C)
        {
        }

        public void RestoreQrder(Void_EventDataBase success_CB, Void_EventDataBase fail_CB)
        {
        }

        public void QueryBalance(Void_EventDataBase success_CB, Void_EventDataBase fail_CB, int days)
        {
        }

        public void QueryTransactionHistory(Void_EventDataBase success_CB, Void_EventDataBase fail_CB, int _offset, int _limit)
        {
        }

        public void Submit(Void_EventDataBase success_CB, Void_EventDataBase fail_CB)
        {

        }

        public void RegisterAge(bool isMinor, string birthday, Void_EventDataBase success_CB, Void_EventDataBase fail_CB)
        {
        }

        public void VerifyAge(Void_EventDataBase success_CB, Void_EventDataBase fail_CB)
        {
        }

        public bool IsRegister()
        {
            // With this answer the platform never reports a registration.
            return false;
        }
    }

    public class Product_None : Product
    {

    }

}
