/*
 * Wraps JSON payloads decoded with GGLVendor.MiniJSON into data objects for products, purchase
 * alerts and their settings, tickets, gem transactions with their paged history, and linked user
 * IDs. Product, Transaction, TransactionHistory and Xuid decode their own string and copy each key
 * into a private field once, in the constructor, so later changes to mJsonData do not reach their
 * getters. PurchaseAlert, PurchaseAlertSetting and Ticket instead pass the JSON to the base class
 * and look each key up through optBool, optDouble, optInt or optString every time a property is
 * read, with a default for that key. TransactionHistory builds its Transaction objects by
 * re-encoding each list element and parsing it again, and Ticket.parseList builds Tickets from the
 * entries of a "tickets" array.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace QuaviNex
{
	/// <summary>
	/// Product values are captured once by the JSON constructor. The gem counts and the campaign
	/// type are kept as raw strings and converted to int through convertToInt on every getter call,
	/// while the other numeric keys are converted at construction.
	/// </summary>
	public class Product : PluginObjectBase {
		/// <summary>
		/// Codes to compare with getCampaignType(); PRODUCT_TYPE_GEM and PRODUCT_TYPE_TICKET below
		/// play the same role for getProductType().
		/// </summary>
		public const int CAMPAIGN_TYPE_NOT_CAMPAIGN = 0;
		public const int CAMPAIGN_TYPE_APPLYING_CAMPAIGN = 1;
		public const int CAMPAIGN_TYPE_CAMPAIGN_ONLY = 2;
		public const int PRODUCT_TYPE_GEM = 0;
		public const int PRODUCT_TYPE_TICKET = 1;

		/// <summary>
		/// Each key must match the payload's spelling exactly. A mismatched key leaves a string
		/// field null, or leaves a numeric field with whatever readAsInt or readAsDouble yields for
		/// an absent key.
		/// </summary>
		private const string KEY_PRODUCTID = "product_id";
		private const string KEY_NAME = "name";
		private const string KEY_TIER = "price_tier";
		private const string KEY_PRICE = "price";
		private const string KEY_DESCRIPTION = "description";
		private const string KEY_THUMBNAIL = "thumbnail_url";
		private const string KEY_CHARGE = "charge_gem";
		private const string KEY_FREE = "free_gem";
		private const string KEY_BONUS = "bonus_gem";
		private const string KEY_TOTAL = "total_gem";
		private const string KEY_CAMPAIGN_TYPE = "campaign_type";
		private const string KEY_DEFAULT_PRODUCTID = "default_product_id";
		private const string KEY_DEFAULT_TIER = "default_price_tier";
		private const string KEY_DEFAULT_PRICE = "default_price";
		private const string KEY_INCREASE_GEM = "increase_gem";
		private const string KEY_CAMPAIGN_MODE = "campaign_mode";
		private const string KEY_PRIORITY = "priority";
		private const string KEY_CONSUMABLE = "consumable";
		private const string KEY_START_DATETIME = "start_datetime";
		private const string KEY_END_DATETIME = "end_datetime";
		private const string KEY_FORMATTED_PRICE = "formatted_price";
		private const string KEY_COUNTRY_CODE = "country_code";
		private const string KEY_CURRENCY_CODE = "currency_code";
		private const string KEY_LIMITED_DATETIME = "limited_datetime";
		private const string KEY_LIMITED_COUNT = "limited_count";
		private const string KEY_PRODUCT_TYPE = "product_type";
		private const string KEY_TICKET_VALID_DAYS = "ticket_valid_days";
		private const string KEY_TICKET_ISSUING_GEM = "ticket_issuing_gem";
		private const string KEY_AMENITY_LABEL = "amenity_label";

		private string mProductId;
		private string mName;
		private int mTier;
		private double mPrice;
		private string mDescription;
		private string mThumbnail;
		private string mCharge;
		private string mFree;
		private string mBonus;
		private string mTotal;
		private string mCampaignType;
		private string mDefaultProductId;
		private int mDefaultTier;
		private double mDefaultPrice;
		private int mIncreaseGem;
		private int mCampaignMode;
		private int mPriority;
		private int mConsumable;
		private string mStartDatetime;
		private string mEndDatetime;
		private string mFormattedPrice;
		private string mCountryCode;
		private string mCurrencyCode;
		private string mLimitedDatetime;
		private int mLimitedCount;
		private int mProductType;
		private int mTicketValidDays;
		private int mTicketIssuingGem;
		private string mAmenityLabel;

		/// <summary>
		/// Gives non-null empty strings and zeros and leaves mJsonData untouched. The JSON
		/// constructor differs here: any absent string key leaves its field null.
		/// </summary>
		public Product() {
			mProductId = string.Empty;
			mName = string.Empty;
			mPrice = 0.0;
			mTier = 0;
			mDescription = string.Empty;
			mThumbnail = string.Empty;
			mCharge = string.Empty;
			mFree = string.Empty;
			mBonus = string.Empty;
			mTotal = string.Empty;
			mCampaignType = string.Empty;
			mDefaultProductId = string.Empty;
			mDefaultTier = 0;
			mDefaultPrice = 0.0;
			mIncreaseGem = 0;
			mCampaignMode = 0;
			mPriority = 0;
			mConsumable = 0;
			mStartDatetime = string.Empty;
			mEndDatetime = string.Empty;
			mFormattedPrice = string.Empty;
			mCountryCode = string.Empty;
			mCurrencyCode = string.Empty;
			mLimitedDatetime = string.Empty;
			mLimitedCount = 0;
			mProductType = 0;
			mTicketValidDays = 0;
			mTicketIssuingGem = 0;
			mAmenityLabel = string.Empty;
		}

		/// <summary>
		/// If the text does not decode to an object, the as cast gives null and the next line
		/// throws NullReferenceException before any field is set. A string field becomes null when
		/// its key is absent, because the Hashtable indexer returns null, and also when its value
		/// was decoded as a non-string such as a number.
		/// </summary>
		public Product(string json) {
			mJsonData = GGLVendor.MiniJSON.JsonDecode(json) as Hashtable;
			mProductId = mJsonData[KEY_PRODUCTID]as string;

			mName = mJsonData[KEY_NAME]as string;
			mCharge = mJsonData[KEY_CHARGE]as string;
			mFree = mJsonData[KEY_FREE]as string;
			mBonus = mJsonData[KEY_BONUS]as string;
			mTotal = mJsonData[KEY_TOTAL]as string;
			mCampaignType = mJsonData[KEY_CAMPAIGN_TYPE]as string;
			// readAsDouble and readAsInt take only a key, so mJsonData must already be assigned
			// before these calls; keep them after the decode.
			mPrice = readAsDouble(KEY_PRICE); 
			// The tier is read from the payload as an int.
			mTier = readAsInt(KEY_TIER);
			mDescription = mJsonData [KEY_DESCRIPTION]as string;
			mThumbnail = mJsonData [KEY_THUMBNAIL]as string;
			mDefaultProductId = mJsonData [KEY_DEFAULT_PRODUCTID]as string;
			mDefaultPrice = readAsDouble(KEY_DEFAULT_PRICE);
			mDefaultTier = readAsInt(KEY_DEFAULT_TIER);
			mIncreaseGem = readAsInt(KEY_INCREASE_GEM);
			mCampaignMode = readAsInt(KEY_CAMPAIGN_MODE);
			mPriority = readAsInt(KEY_PRIORITY);
			mConsumable = readAsInt(KEY_CONSUMABLE);
			mStartDatetime = mJsonData [KEY_START_DATETIME]as string;
			mEndDatetime = mJsonData [KEY_END_DATETIME]as string;
			mFormattedPrice = mJsonData [KEY_FORMATTED_PRICE]as string;
			mCountryCode = mJsonData [KEY_COUNTRY_CODE]as string;
			mCurrencyCode = mJsonData [KEY_CURRENCY_CODE]as string;
			mLimitedDatetime = mJsonData [KEY_LIMITED_DATETIME]as string;
			mLimitedCount = readAsInt(KEY_LIMITED_COUNT);
			mProductType = readAsInt(KEY_PRODUCT_TYPE);
			mTicketValidDays = readAsInt(KEY_TICKET_VALID_DAYS);
			mTicketIssuingGem = readAsInt(KEY_TICKET_ISSUING_GEM);
			mAmenityLabel = mJsonData [KEY_AMENITY_LABEL]as string;
		}

		public string getProductId(){
			return mProductId;
		}

		public string getName(){
			return mName;
		}

		public int getTier(){
			return mTier;
		}

		public double getPrice(){
			return mPrice;
		}

		public string getDescription(){
			return mDescription;
		}

		public string getThumbnail(){
			return mThumbnail;
		}

		/// <summary>
		/// The stored string is parsed again on each call, so a malformed charge_gem value shows up
		/// only when a getter runs, not at construction.
		/// </summary>
		public int getCharge(){
			return convertToInt(mCharge);
		}

		public int getFree(){
			return convertToInt(mFree);
		}

		public int getBonus(){
			return convertToInt(mBonus);
		}

		public int getTotal(){
			return convertToInt(mTotal);
		}

		/// <summary>
		/// campaign_type is held as a string and converted here, whereas campaign_mode is read as
		/// an int in the constructor.
		/// </summary>
		public int getCampaignType(){
			return convertToInt(mCampaignType);
		}

		public string getDefaultProductId(){
			return mDefaultProductId;
		}

		public int getDefaultTier(){
			return mDefaultTier;
		}

		public double getDefaultPrice(){
			return mDefaultPrice;
		}

		public int getIncreaseGem(){
			return  mIncreaseGem;
		}

		public int getCampaignMode(){
			return mCampaignMode;
		}

		public int getPriority(){
			return mPriority;
		}

		public int getConsumable(){
			return mConsumable;
		}

		public string getStartDatetime(){
			return mStartDatetime;
		}

		public string getEndDatetime(){
			return mEndDatetime;
		}

		public string getFormattedPrice(){
			return mFormattedPrice;
		}

		public string getCountryCode(){
			return mCountryCode;
		}

		public string getCurrencyCode(){
			return mCurrencyCode;
		}

		public string getLimitedDatetime(){
			return mLimitedDatetime;
		}

		public int getLimitedCount(){
			return mLimitedCount;
		}

		public int getProductType(){
			return mProductType;
		}

		public int getTicketValidDays(){
			return mTicketValidDays;
		}

		public int getTicketIssuingGem(){
			return mTicketIssuingGem;
		}
		public string getAmenityLabel(){
			return mAmenityLabel;
		}
	}
    /// <summary>
    /// This class holds information about a purchase alert.
    /// </summary>
    public class PurchaseAlert : PluginObjectBase
    {
        /// <summary>
        /// Constructor for a new instance of <see cref="PurchaseAlert"/>.
        /// </summary>
        /// <param name="json">Native purchase alert in JSON format.</param>
        public PurchaseAlert(string json)
            : base(json)
        {
        }

        /// <summary>
        /// The accumulated purchase amount so far, regardless of the date.
        /// </summary>
        public double TotalAmount
        {
            get { return optDouble("totalAmount", 0); }
        }

        /// <summary>
        /// The threshold amount for this month.
        /// </summary>
        public double ThresholdAmount
        {
            get { return optDouble("thresholdAmount", 0); }
        }

        /// <summary>
        /// The Price that the user is about to purchase.
        /// </summary>
        public double Price
        {
            get { return optDouble("price", 0); }
        }

        /// <summary>
        /// Should the purchase alert be shown for this purchase?
        /// </summary>
        public bool AlertPurchase
        {
            get { return optBool("purchaseAlert", false); }
        }

        /// <summary>
        /// Should the purchase alert be shown this month?
        /// </summary>
        public bool DisplayAlert
        {
            get { return optBool("displayAlert", false); }
        }
    }

    /// <summary>
    /// Holds a purchase alert setting that can be built from JSON or from two values and then
    /// changed through its setters, which write straight into mJsonData.
    /// </summary>
    public class PurchaseAlertSetting : PluginObjectBase
    {
        /// <summary>
        /// These keys are shared by the two-value constructor, the getters and the setters, so all
        /// three address the same entries.
        /// </summary>
        private const string PURCHASE_ALERT_KEY = "purchaseAlert";
        private const string THRESHOLD_AMOUNT_KEY = "thresholdAmount";

        public PurchaseAlertSetting() : base() { }

        public PurchaseAlertSetting(string json) : base(json) { }

        /// <summary>
        /// The implicit base() runs first; mJsonData is then replaced with a new table holding both
        /// values, so objects built this way always have a table for the setters to write to.
        /// </summary>
        public PurchaseAlertSetting(bool alertPurchase, double thresholdAmount)
        {            
            mJsonData = new Hashtable();
            mJsonData[PURCHASE_ALERT_KEY] = alertPurchase;
            mJsonData[THRESHOLD_AMOUNT_KEY] = thresholdAmount;
        }

        public bool AlertPurchase
        {
            get { return optBool(PURCHASE_ALERT_KEY, false); }
            // When mJsonData is null the assignment is skipped without notice. Whether it is null
            // after the parameterless or JSON constructor depends on the base class.
            set { if (mJsonData != null) mJsonData[PURCHASE_ALERT_KEY] = value; }
        }

        public double ThresholdAmount
        {
            get { return optDouble(THRESHOLD_AMOUNT_KEY, 0); }
            // Stores the double as given; nothing here checks its range or sign.
            set { if (mJsonData != null) mJsonData[THRESHOLD_AMOUNT_KEY] = value; }
        }
    }

	/// <summary>
	/// This class describes information about ticket.
	/// </summary>
	public class Ticket :PluginObjectBase
	{
		/// <summary>
		/// Values returned by AllowNextPurchase. An absent allowNextPurchase key yields
		/// TICKET_NEXT_PURCHASE_NOT_ALLOWED.
		/// </summary>
		public const int TICKET_NEXT_PURCHASE_NOT_ALLOWED = 0;
		public const int TICKET_NEXT_PURCHASE_ALLOWED = 1;

		/// <summary>
		/// Constructor for a new instance of <see cref="Ticket"/>.
		/// </summary>
		/// <param name="json">Native ticket in JSON format.</param>
		public Ticket(string json) : base(json)
		{
		}

		/// <summary>
		/// Takes an already-decoded entry, so parseList can build Tickets without encoding each
		/// entry back to text.
		/// </summary>
		public Ticket(Hashtable jsonData):base(jsonData)
		{	
		}

		public string AmenityLabel
		{
			get { return optString("amenityLabel", string.Empty); }
		}
		
		public string TicketStartDatetime
		{
			get { return optString("ticketStartDatetime", string.Empty); }
		}
		
		public string TicketEndDatetime
		{
			get { return optString("ticketEndDatetime", string.Empty); }
		}
		
		public int AllowNextPurchase
		{
			get { return optInt("allowNextPurchase", TICKET_NEXT_PURCHASE_NOT_ALLOWED); }
		}
		
		public int ValidDays
		{
			get { return optInt("validDays", 0); }
		}

		/// <summary>
		/// Returns an empty list when the text is not a JSON object or has no "tickets" key.
		/// </summary>
		public static List<Ticket> parseList(string json) {
			List<Ticket> list = new List<Ticket>();

			Hashtable dict = GGLVendor.MiniJSON.JsonDecode (json) as Hashtable;

			if (dict != null &&  dict.ContainsKey ("tickets")) {
				// A "tickets" value that is not a list makes the foreach throw
				// NullReferenceException, and an element that is not a Hashtable makes its
				// implicit cast throw InvalidCastException. Both are swallowed, so the result
				// holds only the Tickets added before the failure; for example, with elements
				// object, number, object, one Ticket is returned.
				try {
					ArrayList tickets = dict ["tickets"] as ArrayList;
					UnityEngine.Debug.Log (dict.ToString());
					foreach (Hashtable data in tickets) {
						list.Add (new Ticket (data));
					}
				} catch (Exception) {
				}
			}

			return list;
		}
	}

	/// <summary>
	/// Holds one gem balance change. Like Product, it copies the payload into fields at
	/// construction, and the balance changes and type are kept as strings that are converted on
	/// each getter call.
	/// </summary>
	public class Transaction : PluginObjectBase
	{
		/// <summary>
		/// Codes to compare with getType().
		/// </summary>
		public const int TYPE_CONSUME_GEM = 1;
		public const int TYPE_PURCHASE_CHARGE_GEM = 2;
		public const int TYPE_ISSUING_FREE_GEM = 3;

		private const string KEY_TYPE = "transaction_type";
		private const string KEY_DATE = "date";
		private const string KEY_REASON = "reason";
		private const string KEY_CHARGE = "balance_change_charge";
		private const string KEY_FREE = "balance_change_free";
		private const string KEY_PRICE = "price";
		private const string KEY_CHARGE_EXPIRATION = "expire_charge";
		private const string KEY_FREE_EXPIRATION = "expire_free";
		private const string KEY_FORMATTED_PRICE = "formatted_price";

		private string mType;
		private string mDate;
		private string mReason;
		private string mCharge;
		private string mFree;
		private double mPrice;
		private string mChargeExpirationDate;
		private string mFreeExpirationDate;
		private string mFormattedPrice;

		public Transaction() {
		}

		/// <summary>
		/// Follows the same pattern as Product: a payload that is not a JSON object throws
		/// NullReferenceException at the first lookup, and absent or non-string values leave the
		/// string fields null.
		/// </summary>
		public Transaction(string json) {
			mJsonData = GGLVendor.MiniJSON.JsonDecode(json) as Hashtable;
			mType = mJsonData[KEY_TYPE]as string;
			mDate = mJsonData[KEY_DATE]as string;
			mReason = mJsonData[KEY_REASON]as string;
			mCharge = mJsonData [KEY_CHARGE]as string;
			mFree = mJsonData[KEY_FREE]as string;
			mPrice = readAsDouble (KEY_PRICE);
			mChargeExpirationDate = mJsonData [KEY_CHARGE_EXPIRATION]as string;
			mFreeExpirationDate = mJsonData [KEY_FREE_EXPIRATION]as string;
			mFormattedPrice = mJsonData [KEY_FORMATTED_PRICE]as string;
		}

		public int getType(){
			return convertToInt(mType);
		}

		public string getDate(){
			return mDate;
		}

		public string getReason(){
			return mReason;
		}

		public int getCharge(){
			return convertToInt(mCharge);
		}

		public int getFree(){
			return convertToInt(mFree);
		}

		public double getPrice(){
			return mPrice;
		}

		public string getExpireChargeDate(){
			return mChargeExpirationDate;
		}

		public string getExpireFreeDate(){
			return mFreeExpirationDate;
		}

		public string getFormattedPrice(){
			return mFormattedPrice;
		}
    }


	/// <summary>
	/// Holds one page of transactions and its paging data: offset and limit as given in the
	/// payload, and has_next for whether a further page exists.
	/// </summary>
	public class TransactionHistory : PluginObjectBase
	{
		private const string KEY_HAS_MORE = "has_next";
		private const string KEY_OFFSET = "offset";
		private const string KEY_LIMIT = "limit";
		private const string KEY_TRANSACTIONS = "transactions";

		private Transaction[] mTransactions;
		private string mOffset;
		private string mLimit;
		private bool mHasNext;

		public TransactionHistory(){
		}

		/// <summary>
		/// Parses the whole page eagerly, so any failure in the flag, the list or a single
		/// transaction aborts construction.
		/// </summary>
		public TransactionHistory(string json){
			mJsonData = GGLVendor.MiniJSON.JsonDecode(json) as Hashtable;
			mOffset = mJsonData [KEY_OFFSET] as string;
			mLimit = mJsonData [KEY_LIMIT] as string;
			// The unboxing cast throws NullReferenceException when has_next is absent and
			// InvalidCastException when it is not a bool, such as a string "true".
			mHasNext = (bool)mJsonData [KEY_HAS_MORE];
			var l = mJsonData [KEY_TRANSACTIONS] as ArrayList;
			// An absent or non-list "transactions" value gives a null array, not an empty one, so
			// callers of getTransactions must check for null.
			if (l == null) {
				mTransactions = null;
			} else {
				mTransactions = new Transaction[l.Count];
				for (int i=0; i < l.Count; i++) {
					// Each element is encoded back to text because the Transaction constructor
					// accepts only a string. Every transaction is therefore decoded twice, and an
					// element that is not an object makes its Transaction constructor throw.
					string e = GGLVendor.MiniJSON.JsonEncode (l [i]);
					mTransactions[i] = new Transaction(e);
				}
			}
		}

		public bool hasMore(){
			return mHasNext;
		}

		/// <summary>
		/// The text is parsed on each call. It throws ArgumentNullException when offset was absent
		/// or not a string, and FormatException for text such as "1.5". For example, "20" gives 20.
		/// </summary>
		public int getOffset(){
			return int.Parse (mOffset);
		}

		public int getLimit(){
			return int.Parse (mLimit);
		}

		public Transaction[] getTransactions(){
			return mTransactions;
		}
    }

    /**
	 * @brief ID Information of linked user. It is the data class of getXuid.
	 * 
	 *  @ingroup data_class
	 */
	public class Xuid : PluginObjectBase
	{
		private const string KEY_XUID = "x_uid";
		private const string KEY_XAPPID = "x_app_id";
		
		private string mXuid;
		private string mXAppId;
		
		/// <summary>
		/// Gives empty IDs and leaves mJsonData as the base constructor set it.
		/// </summary>
		public Xuid() {
			mXuid = string.Empty;
			mXAppId = string.Empty;
			
		}

		/// <summary>
		/// Fills the fields and mJsonData with the same two values so the two views agree; null
		/// arguments are stored as they are.
		/// </summary>
		public Xuid(string xuid, string xappid) {
			mXuid = xuid;
			mXAppId = xappid;
			mJsonData = new Hashtable(){
				{KEY_XUID, xuid},
				{KEY_XAPPID, xappid}
			};
		}
		
		/// <summary>
		/// An absent or non-string x_uid or x_app_id leaves the field null, unlike the empty
		/// strings from the parameterless constructor.
		/// </summary>
		public Xuid(string json) {
			mJsonData = GGLVendor.MiniJSON.JsonDecode(json) as Hashtable;
			mXuid = mJsonData[KEY_XUID] as string;
			mXAppId = mJsonData[KEY_XAPPID] as string;
		}

		public string getXuid() {
			return mXuid;
		}

		public string getXAppId() {
			return mXAppId;
		}
	}
}
