/// <summary>
/// What an effect prefab's EventSender asks for (Event_EffectEvent.effect_event_id).
/// eTimeSpeed: set the game speed to floatParam. eMax: none set.
/// </summary>
public enum EEffectEventID
{
    eTimeSpeed,
    eMax,
}
