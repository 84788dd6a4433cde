/*
 * Declares file-to-file compression and decompression, each reporting success as a bool.
 */
namespace ZensaRix.Res
{
    public interface ICompress
    {
        bool Compress(string srcPath, string desPath);
        bool Decompress(string srcPath, string desPath);
    }
}
