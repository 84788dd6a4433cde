/*
 * Wraps an IStepMgr that each instance creates for itself and exposes Play, Stop and GotoStep to
 * the subclasses, which fill the manager with groups and steps in their constructors. The
 * constructor hands the manager three callbacks, so finish reports, guide-id lookups and goto
 * requests come back through this guide. Finish reports and goto requests aimed at another guide
 * are passed on through the two public delegates.
 */
using ZensaRix.Util;
namespace Welvavex.Logic.NewbieGuide
{
    public abstract class GuideBase
    {
        public Void_Int onGuideFinished;
        public Void_Int_Int_Int onGuideGotoCB;

        private int _guideId;
        public    int guideId
        {
            get
            { return _guideId; }
        }
        
        /// <summary>
        /// Field initializers run before the constructor body, so the manager already exists when
        /// the constructor registers the callbacks on it.
        /// </summary>
        protected IStepMgr stepMgr = IStepMgrFactory.CreateInstance();

        private int ignoreGroupIdx = -1;
        private int ignoreStepIdx = -1;

        public GuideBase(int guideId)
        {
            _guideId = guideId;
            stepMgr.RegisterStepFinishedCB(OnStepFinished);
            stepMgr.RegisterGetGuideIdxCB(OnGetGuideIdx);
            stepMgr.RegisterStepGotoCB(OnStepGoto);
        }

        public virtual void Play()
        {
            stepMgr.Play();
        }
        public virtual void Stop()
        {
            stepMgr.Stop();
        }
        public virtual void GotoStep(int groupIdx, int stepIdx)
        {
            stepMgr.GotoStep(groupIdx, stepIdx);
        }

        public virtual int GetIgnoreGroupIdx()
        {
            return ignoreGroupIdx;
        }
        public virtual int GetIgnoreStepIdx()
        {
            return ignoreStepIdx;
        }
        public virtual void SetIgnoreGroupIdx(int idx)
        {
            ignoreGroupIdx = idx;
        }
        public virtual void SetIgnoreStepIdx(int idx)
        {
            ignoreStepIdx = idx;
        }
        private void OnStepFinished()
        {
            if (onGuideFinished != null)
            {
                onGuideFinished(guideId);
            }
        }
        private int OnGetGuideIdx()
        {
            return this.guideId;
        }
        /// <summary>
        /// A goto that carries this guide's own id is applied to this manager. Any other id is
        /// forwarded unchanged to onGuideGotoCB, so guideId 5 receiving (16, 1, 0) passes all three
        /// values on. The request is dropped when no handler is set.
        /// </summary>
        private void OnStepGoto(int guideIdx, int groupIdx, int stepIdx)
        {
            if (guideIdx == guideId)
            {
                stepMgr.GotoStep(groupIdx, stepIdx);
            }
            else if (onGuideGotoCB != null)
            {
                onGuideGotoCB(guideIdx, groupIdx, stepIdx);
            }
        }
    }
}
