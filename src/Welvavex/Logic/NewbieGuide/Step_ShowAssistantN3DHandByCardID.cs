/*
 * Battle version of the 3D hand step. It shows the assistant with the big prefab, looks up the
 * role object of card_id on side ePlayerB through BattleTeamMgr, and points the hand at it with
 * the current battle camera. It then waits for desEventId, hides the hand and the assistant, and
 * ends. The listener is registered whether or not the legion was found, so the step can still end.
 */
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Mgr;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 战斗中显示小助手对话和指向敌方卡牌 card_id 的军团的引导手；desEventId 发出时
    /// (如选中敌人 eSelectEnemy)手和对话消失，步骤结束
    /// </summary>
    public class Step_ShowAssistantN3DHandByCardID : Step
    {
        public int SessionId;
        public bool mClickToDeactive;
        public bool show_mode;
        public bool right = true;
        public int card_id;
        public EEventID desEventId = EEventID.eSelectEnemy;

        public override void Enter()
        {
            base.Enter();
            Step_ShowAssistantNHand.ShowAssistant(SessionId, show_mode, true, mClickToDeactive);
            // The factory result is cast to BattleTeamMgr; any other implementation gives a null
            // manager, so the hand is not placed and only the warning is logged.
            BattleTeamMgr teamMgr = IBattleTeamFactory.GetInstance() as BattleTeamMgr;
            GameObject go = (null != teamMgr) ? teamMgr.GetRoleGo(EPlayerSide.ePlayerB, card_id) : null;
            StageBattle battle = StageBattleFactory.GetCurStageBattle();
            Camera camera = (null != battle) ? battle.GetMainCamera() : null;
            if (null != go && null != camera)
            {
                UICommonUtil.GuideHandPos(go, camera);
            }
            else
            {
                Logger.LogWarning("error! newbie hand: no legion of card_id=" + card_id);
            }
            IEventFactory.GetInstance().RegisterEvent((int)desEventId, OnEventCB);
        }
        public override void Exit()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)desEventId, OnEventCB);
            base.Exit();
        }
        /// <summary>
        /// Any event on desEventId ends the step; the event data is ignored.
        /// </summary>
        void OnEventCB(EventDataBase data)
        {
            Step_ShowAssistantNHand.HideHand();
            UICommonUtil.CloseAssistant();
            Exit();
        }
    }
}
