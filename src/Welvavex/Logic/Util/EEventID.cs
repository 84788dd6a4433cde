namespace Welvavex.Logic.Util
{
    /// <summary>
    /// IEventFactory ids that the newbie guide and the scripted battle wait for. Each names the
    /// id of the event class that is sent for it, so a listener registered under the member gets
    /// that event. eEmpty is a blank slot that is never registered. The members with a number of
    /// their own (7001 up) have no sending class here; OnUIMask and UseHeroSkillOver are sent
    /// under these numbers.
    /// </summary>
    public enum EEventID
    {
        eEmpty = 0,

        Perform_NewEntryGame = Event_EntryGame.EVENT_ID,
        AppearanceEnemy = Event_AppearanceEnemy.EVENT_ID,
        AppearenceFriends = Event_AppearanceFriend.EVENT_ID,
        StageBattlePerformEnd = Event_StageBattlePerformEnd.EVENT_ID,
        TeamSkillEndCB = Event_TeamSkillEnd.EVENT_ID,
        GuideEnd = Event_GuideEnd.EVENT_ID,
        eGuideEnd = Event_GuideEnd.EVENT_ID,
        // The handler reads an Event_PrepareAutoUseSkill (side and legion of the auto skill).
        AutoUseSkillOk = Event_PrepareAutoUseSkill.EVENT_ID,
        // Sent as a plain EventDataBase(654) when the activity stages' valid times change.
        UpdateActValid = 654,
        // StageMgr.ChangeStage sends EventDataBase(629) before switching stage.
        eStgChgStart = 629,

        eClick3DBuilding = Event_Click3DBuilding.EVENT_ID,
        eDeadOnBattle = Event_DeadOnBattle.EVENT_ID,
        eEnemySkillEnd = Event_EnemySkillEnd.EVENT_ID,
        eEnergyUpdate = Event_EnergyUpdate.EVENT_ID,
        eFeaturePicArriveTarget = Event_FeaturePicArriveTarget.EVENT_ID,
        eFormLoadFinshed = Event_FormLoadFinshed.EVENT_ID,
        eLevelClear = Event_LevelClear.EVENT_ID,
        eMatrixCtrlEvent_OnGroupCanNotSelected = CanSelectedLegion.EVENT_ID,
        eNewbieStartGachaSelectCardAnimEnd = Event_NewbieStartGachaSelectCardAnimEnd.EVENT_ID,
        ePlayerLevelUp = Event_PlayerLevelUp.EVENT_ID,
        eQuestListLoaded = Event_QuestListLoaded.ID,
        eSelectEnemy = Event_SelectEnemy.EVENT_ID,
        eTime2 = Event_Time2.EVENT_ID,
        eUpdateCard = Event_UpdateCard.EVENT_ID,

        OnUIMask = 7001,
        UseHeroSkillOver = 7002,
        // Sent by the home camera (RPG_Camera) on its first update.
        eFirstUpdateRPGCamera = 7003,
        // Event_TeamSkillWait carries this id when a teammate's hp calls for the team skill.
        eWaitTeammateHp = 7004,
        // Sent by StageLogin when the platform logs the account out.
        CancelToGame = 7007,
    }
}
