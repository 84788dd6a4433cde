/*
 * Story manager contract: plays the animation tied to a story moment, or a dialog by id, each
 * reporting back through a finish callback. It also preloads and unloads story resources, tells
 * whether a story is playing, and supplies role names for enemies and friends.
 */
using System.Collections.Generic;
using ZensaRix.Db;
using ZensaRix.Res;
using Welvavex.Logic.UData;
using ZensaRix.Util;

namespace Welvavex.Logic.Story
{
	public enum EStoryChanceID
	{
		eFirstEntryAnim = 0,
		eBefoBtlAnim = 1,
		eAftBtlAnim = 2,
		eBossTime = 3,
		eMax = 4,
	}

	public interface IStoryMgr
	{
		void Start();
		void ShutDown();
		void PlayAnim( EStoryChanceID id, Void_Void aOnAnimFinCB );
		void PlayDialog( int story_id, Void_Void onDlgFinCB );
		void Stop();
		void ReSetStoryPlay();
		bool IsStoryPlaying();
		void PreloadRes( EStoryChanceID id );
		void UnLoadAllStoryBundle();
		EStoryChanceID GetCurStoryState();

		List<string> GetEnemyRoleNames( int num );
		List<string> GetFrdRoleNames( int num );

		bool IsThereStory( EStoryChanceID id );
	}
}
