using System.Collections;
using GGLVendor;

namespace QuaviNex
{
	/// <summary>
	/// MigrationCodeを検証したときのデータオブジェクト
	/// </summary>
	public class MigrationVerifyResult : PluginObjectBase
	{
		/// <summary>
		/// These are static but not const or readonly, so any code with access can reassign them
		/// and change parsing for every later instance.
		/// </summary>
		protected static string KEY_MIGRATION_TOKEN = "migration_token";
		protected static string KEY_SOURCE_UUID = "src_uuid";
		protected static string KEY_SOURCE_XUID = "src_x_uid";
		
		protected string mMigrationToken;
		protected string mSourceUUID;
		protected string mSourceXUID;
		protected Balance mBalance;

		/// <summary>
		/// This object will be instantiated internally. No need to call this constructor. 
		/// </summary>
		public MigrationVerifyResult()
		{
		}
		
		/// <summary>
		/// This object will be instantiated internally. No need to call this constructor. 
		/// </summary>
		/// <param name='json'>
		/// json.
		/// </param>
		public MigrationVerifyResult (string json)
		{
			// Missing keys or a JSON value of another type leave the field null, because "as
			// string" yields null rather than throwing. A reply that is not a JSON object leaves
			// mJsonData null, and the next line then throws.
			mJsonData = MiniJSON.JsonDecode(json) as Hashtable;
			mMigrationToken = mJsonData[KEY_MIGRATION_TOKEN] as string;
			mSourceUUID = mJsonData[KEY_SOURCE_UUID] as string;
			mSourceXUID = mJsonData[KEY_SOURCE_XUID] as string;
			// The balance is parsed from the same raw reply, so it reads its own keys from the
			// same top-level object.
			mBalance = new Balance(json);
		}

		/// <summary>
		/// マイグレーショントークンを返します。
		/// </summary>
		public string migrationToken {
			get {
				return mMigrationToken;
			}
		}
		
		/// <summary>
		/// 移行元のUUIDを返します。
		/// </summary>
		public string sourceUUID {
			get {
				return mSourceUUID;
			}
		}
		
		/// <summary>
		/// 移行元のXUIDを返します。
		/// </summary>
		public string sourceXUID {
			get {
				return mSourceXUID;
			}
		}

		/// <summary>
		/// 移行データを返します。
		/// </summary>
		public Balance balance {
			get {
				return mBalance;
			}
		}
	}
}
