using GGLVendor;

namespace QuaviNex
{
	/// <summary>
	/// MigrationCodeを検証したときのデータオブジェクト
	/// </summary>
	public class MigrationCodeVerifyResult : MigrationVerifyResult
	{
		/// <summary>
		/// This object will be instantiated internally. No need to call this constructor. 
		/// </summary>
		public MigrationCodeVerifyResult()
		{
		}
		
		/// <summary>
		/// This object will be instantiated internally. No need to call this constructor. 
		/// </summary>
		/// <param name='json'>
		/// json.
		/// </param>
		public MigrationCodeVerifyResult (string json) : base (json)
		{
		}
	}
}
