namespace Welvavex.Logic.Util
{
    /// <summary>
    /// IEventFactory ids under the names the equipment list, the skills and the JP platform use.
    /// eLogin restarts the game from the Boot scene (LogicMgr's re-entry event, 540), as after a
    /// logout.
    /// </summary>
    public enum EEventType
    {
        eLogin = 540,
        eRemoveItem = Event_RemoveItem.ID,
        eUpDateItem = Event_UpDataItem.ID,
        eEvent_SkillTrigger = Event_PassiveSkillTrigger.EVENT_ID,
    }
}
