// Stand-in for the LZMA/7zip native plug-in's Android and desktop classes (its iOS twin lzma_IOS is in 004_Res): there is no native decoder here, so decompressing fails (returns -1; the plug-in returns 1 on success).
public class lzma_Android
{
    public static int doDecompress7zip(string filePath, string exctractionPath, bool largeFiles = false, bool fullPaths = false, string entry = null) { return -1; }
}

public class lzma_Editor
{
    public static int doDecompress7zip(string filePath, string exctractionPath, bool largeFiles = false, bool fullPaths = false, string entry = null) { return -1; }
}
