using ZensaRix.Util;

namespace ZensaRix.Res
{
    /// <summary>
    /// A loaded asset with a reference count. A new AssetRef holds no reference: whoever keeps it
    /// calls AddRef, and Release when done; the last Release frees it (OnFree).
    /// </summary>
    public abstract class AssetRef
    {
        protected UnityEngine.Object asset;
        protected string name;
        private int refCount = 0;

        protected AssetRef(UnityEngine.Object asset, string name)
        {
            this.asset = asset;
            this.name = name;
        }

        public UnityEngine.Object Asset
        {
            get { return asset; }
        }

        public string Name
        {
            get { return name; }
        }

        public int RefCount
        {
            get { return refCount; }
        }

        public void AddRef()
        {
            refCount++;
        }

        public void Release()
        {
            if (refCount <= 0)
            {
                Logger.LogWarning("AssetRef.Release without reference: " + name);
                return;
            }

            refCount--;
            if (0 == refCount)
            {
                OnFree();
            }
        }

        /// <summary>
        /// Called when the last reference is released.
        /// </summary>
        protected virtual void OnFree()
        {
        }
    }
}
