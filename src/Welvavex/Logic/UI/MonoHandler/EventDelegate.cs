namespace Welvavex.Logic.UI.MonoHandler
{
    /// <summary>
    /// What BtnMonoHandler.Attach hands a click to, with the button's EventMsg.
    /// </summary>
    public delegate void EventDelegate(string msg);
}
