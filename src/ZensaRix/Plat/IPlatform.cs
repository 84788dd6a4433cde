/*
 * Declares the contract the game uses for a store platform: startup, login and logout, purchases
 * and orders, balance, history and age checks. Results come back through callbacks rather than
 * return values. In Platform_JP, failure callbacks receive null, and success callbacks carry data
 * only for balance, history, age, order and login results.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


using ZensaRix.NetWork;
using ZensaRix.Util;
using ZensaRix.Event;

namespace ZensaRix.Plat
{
	public delegate void RequestProductCB( Dictionary<string, Product> prd );

	public interface IPlatform
	{
		//sys event
		void Start();
		
		void Shutdown();

		//user event
		void Login( Bool_EventDataBase cb );
		
		void RegisterLogoutCB( Void_Void cb );

		string GetCodeName();

		string GetPlatformResource(Int32 resType);
		
		void PaymentRequest( EventDataBase requestData, Void_EventDataBase responseCB );

		void RequestProductData( List<Product> products, RequestProductCB responseCB );

		CTSloginAccount GetLoginAccountData();

		string GetPlatformName();

		EventDataBase GetBuySendData( int amount, string orderID, int iorderID, string title, int areaId, int goodsid );
		
		bool Is3rdParty();

		void Logout();
		
		void ClearUserDataAfterDataTranform();
		
		//// IOS
		
		void ConfirmPurchaseTransaction( Void_EventDataBase confirm_s_n_CB, 
										 Void_EventDataBase confirm_f_CB,
										 Void_EventDataBase restore_s_CB,
										 Void_EventDataBase restore_f_CB );
		
		void Purchase( String product_id );
		
		void QueryProductList( Void_EventDataBase success_CB, Void_EventDataBase fail_CB );
		
		/// <summary>
		/// In Platform_JP, A runs when an order comes back, just before it is submitted. B runs on
		/// one specific query error, and C receives an Event_OrderData from the third SDK result.
		/// </summary>
		void QueryOrder( String product_id, Void_EventDataBase A, Void_EventDataBase B, Void_EventDataBase C );

		/// <summary>
		/// The default of 0 for days applies to calls made through this interface, even though
		/// Platform_JP declares no default.
		/// </summary>
		void QueryBalance( Void_EventDataBase success_CB, Void_EventDataBase fail_CB, int days = 0 );

		void QueryTransactionHistory( Void_EventDataBase success_CB, Void_EventDataBase fail_CB, int _offset, int _limit );

		void Submit( Void_EventDataBase success_CB, Void_EventDataBase fail_CB );

		void RegisterAge( bool isMinor, string birthday, Void_EventDataBase success_CB, Void_EventDataBase fail_CB );

		void VerifyAge( Void_EventDataBase success_CB, Void_EventDataBase fail_CB );
		bool IsRegister();
	}
}
