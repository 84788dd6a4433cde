namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Position argument of IStepMgr.AppendStep: CONTINUE appends the step after the last one.
    /// </summary>
    public class ScriptRetType
    {
        public const int CONTINUE = -1;
    }
}
