/*
 * Binds native 7z and LZMA routines linked into the app and wraps them. The wrappers extract a 7z
 * archive to a folder, run LZMA encode or decode between files, list entry names and sizes, and
 * decode a single entry into a managed buffer. The size helpers parse the native text as
 * alternating name and size fields after dropping its first character. decode2Buffer uses that
 * size to allocate the array it pins for the native call.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;

public class lzma_IOS
{

    [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
    static extern int decompress7zip(string filePath, string exctractionPath, bool fullPaths, string entry);

    [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
    static extern int decompress7zip2(string filePath, string exctractionPath, bool fullPaths, string entry);


    [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr getSize(string filePath);

    [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int lzmaUtil(bool encode, string inPath,string outPath);

    [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int decode2Buf(string filePath, string entry, IntPtr buffer);

    /// <summary>
    /// Static and shared: each get7zInfo call clears these lists and fills them again, with the
    /// names in ninfo and the matching sizes in sinfo.
    /// </summary>
    public static ArrayList ninfo = new ArrayList();
    public static ArrayList sinfo = new ArrayList();

    public static int doDecompress7zip(string filePath, string exctractionPath, bool largeFiles = false, bool fullPaths = false, string entry = null)
    {
        // Ensures a trailing slash, so out becomes out/ before the native call.
        exctractionPath = exctractionPath.EndsWith("/") ? exctractionPath : exctractionPath + "/";
        // largeFiles chooses decompress7zip; otherwise decompress7zip2 runs, which is the path
        // CompressBridge takes by passing false.
        if (largeFiles)
        {
            return decompress7zip(filePath, exctractionPath, fullPaths, entry);
        }
        else {
            return decompress7zip2(filePath, exctractionPath, fullPaths, entry);
        }
    }
    /// <summary>
    /// 应用层调用压缩文件函数
    /// </summary>
    /// <param name="inPath">待压缩文件路径</param>
    /// <param name="outPath">压缩后文件路径</param>
    public static int LzmaUtilEncode(string inPath, string outPath)
    {
        return lzmaUtil(true, inPath, outPath);
    }
    /// <summary>
    /// 应用层调用解压缩函数
    /// </summary>
    /// <param name="inPath">待解压缩文件路径</param>
    /// <param name="outPath">解压缩后文件路径</param>
    public static int LzmaUtilDecode(string inPath, string outPath)
    {
        return lzmaUtil(false, inPath, outPath);
    }
    /// <summary>
    /// 获取7z文件中的文件名和文件大小
    /// </summary>
    /// <param name="filePath"></param>
    public static void get7zInfo(string filePath)
    {
        ninfo.Clear();
        sinfo.Clear();
        string infoStr = Marshal.PtrToStringAnsi(getSize(filePath));
        // Only the first character is dropped. If the text were |a.txt|120|b.bin|40| it would
        // become a.txt|120|b.bin|40|, which splits into a.txt, 120, b.bin, 40 and an empty last
        // item.
        infoStr = infoStr.Substring(1, infoStr.Length - 1);
        string[] arr = infoStr.Split(new char[1] { '|' });
        // i walks the size fields and i-1 the names. With 5 items the loop reads the pairs (0,1)
        // and (2,3) and skips the trailing item. An unparsable size is stored as 0.
        for (int i = 1; i < arr.Length - 1; i += 2)
        {
            ninfo.Add(arr[i - 1]);//File Name
            long size = 0;
            long.TryParse(arr[i], out size);
            sinfo.Add(size);//File Size
        }
    }

    /// <summary>
    /// With a name, returns the size of the first entry whose name contains it, so "a.txt" also
    /// matches "data.txt", or -1 if none matches. Without a name, returns the sum of all sizes.
    /// </summary>
    public static long get7zSize(string filePath, string fileName = null)
    {
        string infoStr = Marshal.PtrToStringAnsi(getSize(filePath));
        infoStr = infoStr.Substring(1, infoStr.Length - 1);
        string[] arr = infoStr.Split(new char[1] { '|' });

        long totalSize = 0;
        if (fileName != null)
        {
            for (int i = 1; i < arr.Length - 1; i += 2)
            {
                if (arr[i - 1].Contains(fileName))
                {
                    long size = 0;
                    long.TryParse(arr[i], out size);
                    return size;
                }
            }
        }
        else//calculate total size
        {
            for (int i = 1; i < arr.Length - 1; i += 2)
            {
                long size = 0;
                long.TryParse(arr[i], out size);

                totalSize += size;
            }
            return totalSize;
        }
        return -1;
    }




    public static byte[] decode2Buffer(string filePath, string entry)
    {
        // A missing entry (-1) and an empty entry (0) both return null here. The lookup uses the
        // same substring match, so entry must pick out the wanted entry.
        int fileSize = (int)get7zSize(filePath, entry);
        if (fileSize <= 0)
            return null;

 
        byte[] buffer = new byte[fileSize];

        // Pinning keeps the array at a fixed address while native code writes into it, and the
        // handle is freed as soon as the call returns.
        GCHandle hObject = GCHandle.Alloc(buffer, GCHandleType.Pinned);
        IntPtr pbuffer = hObject.AddrOfPinnedObject();

        int ret = decode2Buf(filePath, entry, pbuffer);

        hObject.Free();

        // Native success is 1; any other result discards the buffer and returns null.
        if (ret != 1)
        {
            buffer = null;
            return null;
        }

        return buffer;
    }
}
