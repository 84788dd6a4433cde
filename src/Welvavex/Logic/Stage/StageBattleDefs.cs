namespace Welvavex.Logic.Stage
{
    /// <summary>
    /// Collider groups a guide step switches (Step_EnableColliders.type).
    /// </summary>
    public enum ECollidersType
    {
        eClzNone = 0,
        eClzInputAndSel,    // 输入和选择
    }

    /// <summary>
    /// Frames of the scripted first battle: the name entry (GUIFrameID's) and the faction choice.
    /// </summary>
    public enum EUIWidget
    {
        create_player_ui = (int)ZensaRix.UI.GUIFrameID.eCreatePlayerFrame,
        sel_player_faction = 1000,
    }
}
