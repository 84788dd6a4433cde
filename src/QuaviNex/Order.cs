using System.Collections;
using GGLVendor;

namespace QuaviNex
{
	/// <summary>
	/// The result object of Unicorn API "/credits/{purchase_id}/buy"
	/// </summary>
	public class Order : PluginObjectBase
	{
		private const string KEY_PURCHSE_ID = "purchase_id";
		private const string KEY_PRODUCT_ID = "product_id";
		private const string KEY_NEED_CAUTION = "need_caution";
		private const string KEY_RECEIPT = "receipt";
		private const string KEY_SIGNATURE = "signature";
		
		private string mPurchaseId;
		private string mProductId;
		private bool mNeedCaution;
		private string mReceipt;
		private string mSignature;

		/// <summary>
		/// The parameterless constructor leaves every field at its default: null strings and a
		/// false caution flag.
		/// </summary>
		public Order()
		{
		}

		/// <summary>
		/// This object will be instantiated internally. No need to call this constructor. 
		/// </summary>
		/// <param name='json'>
		/// json.
		/// </param>
		public Order (string json)
		{
			// A reply that is not a JSON object makes this null, and the reads below then throw.
			mJsonData = MiniJSON.JsonDecode(json) as Hashtable;
			mPurchaseId = mJsonData[KEY_PURCHSE_ID] as string;
			mProductId = mJsonData[KEY_PRODUCT_ID] as string;
			// Unlike the string fields, this cast throws if "need_caution" is absent (null cannot
			// unbox to bool) or holds a non-boolean value. So a reply without this key cannot
			// build an Order.
			mNeedCaution = (bool)mJsonData[KEY_NEED_CAUTION];
			mReceipt = mJsonData[KEY_RECEIPT] as string;
			mSignature = mJsonData[KEY_SIGNATURE] as string;
		}
		
		/// <summary>
		/// Gets the purchase identifier.
		/// </summary>
		/// <returns>
		/// The purchase identifier.
		/// </returns>
		public string getPurchaseId()
		{
			return mPurchaseId;
		}
		
		/// <summary>
		/// Gets the product identifier.
		/// </summary>
		/// <returns>
		/// The product identifier.
		/// </returns>
		public string getProductId()
		{
			return mProductId;
		}
		
		/// <summary>
		/// Gets the need caution.
		/// </summary>
		/// <returns>
		/// <c>true</c>, if need caution, <c>false</c> otherwise.
		/// </returns>
		public bool getNeedCaution()
		{
			return mNeedCaution;
		}
		
		/// <summary>
		/// Gets the receipt.
		/// </summary>
		/// <returns>
		/// The receipt.
		/// </returns>
		public string getReceipt()
		{
			return mReceipt;
		}
		
		/// <summary>
		/// Gets the signature.
		/// </summary>
		/// <returns>
		/// The signature.
		/// </returns>
		public string getSignature()
		{
			return mSignature;
		}
	}
}
