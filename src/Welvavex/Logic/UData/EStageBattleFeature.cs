namespace Welvavex.Logic.UData
{
	/// <summary>
	/// The implicit values run from eSkipStory 1 to eManualUseTeamSkill 10.
	/// </summary>
	public enum EStageBattleFeature
	{
        eNone = 0,
        eSkipStory = 1,             // 跳过剧情
        eDropBox,                   // 掉落宝箱
        eSkipBattle,                // 跳过战斗
        eFriendHelp,                // 好友求助
        eBattlePause,               // Battle 暂停
        eAutoUseTeamSkill,          // 自动使用TeamSkill
        eTexasBeforeBattle,         // 表演发牌
        eSkipPrepare,               // 跳过b出牌
        eGank,                      // 暗杀
        eManualUseTeamSkill,        //玩家手动使用团队技能
	}
}
