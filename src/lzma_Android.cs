/// <summary>
/// 7z unpacking on Android: the same managed unpacker as lzma_Editor (SharpCompress), with the
/// same call and results as lzma_IOS.
/// </summary>
public class lzma_Android
{
    public static int doDecompress7zip(string filePath, string exctractionPath, bool largeFiles = false, bool fullPaths = false, string entry = null)
    {
        return lzma_Editor.doDecompress7zip(filePath, exctractionPath, largeFiles, fullPaths, entry);
    }
}
