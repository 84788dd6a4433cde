/*
 * Declares registering an asset under a name and releasing it by name.
 */
namespace ZensaRix.Res
{
    public interface IAssetCacher
    {
        void Register(string name, AssetRef asset);
        void Release(string name = null);
    }
}
