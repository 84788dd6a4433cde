/*
 * Sub-frame ids. eNone is last, so its value, 10, equals the number of real ids before it, and
 * adding an id before it shifts that value.
 */
namespace ZensaRix.UI
{
    public enum GUISubFrameID
    {
        eStageBattleCombatInfo,      //详细信息
        eStageBattleEmbattleInfo,    //布阵信息
        eStageBattleCommonInfo,      //通用战斗信息
        eStageBattleSpyInfo,         //侦察信息
        eStageBattleGroupSelectSoldierBtn, //选中的指定卡牌布阵

        eStageBattleTime,
        eStageBattleGroupBlood,

        StoryBoard_leftManSp,
        StoryBoard_rightManSp,
        StoryBoard_showTalk,
        eNone
    }
}
