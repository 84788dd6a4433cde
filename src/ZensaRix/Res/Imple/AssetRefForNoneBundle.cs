namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// An asset that came from Resources (or a found scene object), not from a bundle. Freeing it
    /// leaves the object alone: Resources assets go with Resources.UnloadUnusedAssets (ResMgr.GC).
    /// </summary>
    public class AssetRefForNoneBundle : AssetRef
    {
        public AssetRefForNoneBundle(UnityEngine.Object asset, string name)
            : base(asset, name)
        {
        }
    }
}
