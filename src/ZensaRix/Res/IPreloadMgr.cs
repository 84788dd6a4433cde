/*
 * Declares the preload contract: callers queue resources with AddRes, tagging each with an
 * ELoaderType and an optional per-resource callback and bundle name, then call StartLoad with a
 * no-argument completion callback.
 */
namespace ZensaRix.Res
{
	public enum ELoaderPrior
	{
		eNone = 0,
		ePrior1 = 100,
		ePrior2 = 200,
	}

	public enum ELoaderType
	{
		eNone = 0,
		eLoadScene = 1,
		eLoadSceneAdd = 2,
		eLoadComRes = 3,
		eLoadComResAsync = 4,
		eLoadSQLData = 5,
		eLoadStoryAnim = 6,
		eLoadFrame = 7,
		eLoadComResWithBundle = 8,
		eLoadSceneWithBundle = 9,
	}

	public interface IPreloadMgr
	{	
		void Start();

		void ShutDown();
	
		/// <summary>
		/// userCB has the Void_Str_Obj signature, so it receives a string and an object.
		/// </summary>
		void AddRes( ELoaderType type, string res, Void_Str_Obj userCB = null, string bundleName ="" );

		void StartLoad( ZensaRix.Util.Void_Void loadDoneCB );
	}
	
	public delegate void Void_Str_Obj( string str,object obj ); // 静态资源加载完毕时的回调

}
