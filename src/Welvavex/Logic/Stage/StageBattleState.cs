/*
 * Scene stage types, and the phases of a battle stage; eNone comes last at 6, so the default value
 * is eFirstStory.
 */
using ZensaRix.Util;

namespace Welvavex.Logic.Stage{
    public enum EStageType {
        eNone = 0,
        eStageBoot,
        eStageLogin,
        eStageHome,
        eStageBattle,
		eStageBattle_Perform,
    }

    public enum StageBattleState
    {
        eFirstStory,
        ePreStory,
        eStatePrepare,
        eStateBattle,
        eStateEnd,
        eAftStory,
        eNone,
    }
}
