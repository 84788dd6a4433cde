/*
 * Factory whose static CreateInstance returns a new StepMgrImpl, typed as IStepMgr, on every call.
 */
namespace Welvavex.Logic.NewbieGuide
{
    public class IStepMgrFactory
    {
        public IStepMgrFactory()
        {
        }
        static public IStepMgr CreateInstance()
        {
            return new StepMgrImpl();
        }

    }

}
