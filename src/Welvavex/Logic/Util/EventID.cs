namespace Welvavex.Logic.Util
{
    /// <summary>
    /// IEventFactory ids under the names the battle data, the home stage and the network layer
    /// use. Each names the id of the event class that is sent for it. EID_OnSkipBattle and
    /// EID_LegionKillerAttack have no class: they are sent as a plain EventDataBase under their
    /// own number.
    /// </summary>
    public static class EventID
    {
        public const int EID_LegionNormalAttacked = Event_NormalAttacked.EVENT_ID;
        public const int EID_OnActorAttack = Event_ActorAttack.EVENT_ID;
        public const int EID_OnActorBeAttacked = Event_ActorBeAttacked.EVENT_ID;
        public const int EID_NewEnemyAppear = Event_NewEnemyAppear.EVENT_ID;
        public const int EID_JudeHeroSkillEnable = Event_HeroSkillEnable.EVENT_ID;
        public const int EID_DeadOnBattle = Event_DeadOnBattle.EVENT_ID;
        public const int EID_OnLegionChangeState = Event_LegionChangeFightState.EVENT_ID;
        public const int EID_LoadNextWaveEnemy = Event_LoadNextWaveEnemy.EVENT_ID;
        public const int EID_HeroSkill = Event_HeroSkill.EVENT_ID;
        public const int EID_ReinForce = Event_ReinForce.EVENT_ID;
        public const int EID_NewPveStageUnlock = Event_NewPveStageUnlock.EVENT_ID;
        // Event_TeamSkillWait carries this id when a hero's hp calls for the team skill.
        public const int EID_TeamSkillAbleForWarn = (int)EEventID.eWaitTeammateHp;
        // Sent once the notices asked for at entry have arrived.
        public const int EID_GAMENOTICE_ENTRY_INIT = Event_UpdateGameNotice.EVENT_ID;
        public const int EID_OnSkipBattle = 7005;
        public const int EID_LegionKillerAttack = 7006;
    }
}
