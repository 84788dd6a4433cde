namespace ZensaRix.UI
{
    /// <summary>
    /// The id → handler table of GUIEventMgr.funcs, reached by id: a button's BtnMonoHandler runs
    /// funcs[(int)eventID] when it is clicked.
    /// </summary>
    public partial class GUIEventMgr
    {
        public static void RegisteEvent(GUIFrameEventID id, EventFunction func)
        {
            funcs[(int)id] += func;
        }

        public static void UnRegisteEvent(GUIFrameEventID id, EventFunction func)
        {
            funcs[(int)id] -= func;
        }
    }
}
