using ZensaRix.Util;

namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// One entry of the preload queue. PreloadingMgr fills resName, userCB and sysCB, calls
    /// StartLoad, and moves on when the loader calls sysCB(this).
    /// </summary>
    public abstract class LoaderBase
    {
        public string resName = string.Empty;
        public string bundleName = string.Empty;

        /// <summary>
        /// The caller's callback, given resName and GetLoadResult() when the load is done.
        /// </summary>
        public Void_Str_Obj userCB = null;

        /// <summary>
        /// The queue's callback; every loader calls it once when done.
        /// </summary>
        public Void_LoaderBase sysCB = null;

        private ELoaderType type;
        private ELoaderPrior prior;

        protected LoaderBase(ELoaderType type, ELoaderPrior prior)
        {
            this.type = type;
            this.prior = prior;
        }

        public ELoaderType LoaderType
        {
            get { return type; }
        }

        public ELoaderPrior Prior
        {
            get { return prior; }
        }

        public abstract void StartLoad();

        /// <summary>
        /// What the load gives the caller; nothing unless a loader says otherwise.
        /// </summary>
        public virtual object GetLoadResult()
        {
            return null;
        }
    }
}
