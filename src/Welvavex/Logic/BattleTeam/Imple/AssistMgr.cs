using Welvavex.Logic.BattleTeam.BattleAssist;

namespace Welvavex.Logic.BattleTeam.Imple
{
    /// <summary>
    /// 战斗辅助: the target chooser and the drag line of the battle, from their factories.
    /// </summary>
    public class AssistMgr
    {
        private static AssistMgr instance = null;

        public static AssistMgr GetInstance()
        {
            if (null == instance)
            {
                instance = new AssistMgr();
            }
            return instance;
        }

        public IChooseTarget chooseTarget
        {
            get { return ChooseTargetFactory.Inst(); }
        }

        public IDragAssist dragAssist
        {
            get { return DragAssistFactory.Inst(); }
        }
    }
}
