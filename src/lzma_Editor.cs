using System;
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Archives.SevenZip;

/// <summary>
/// 7z unpacking where lzma_IOS has its native library linked in and other platforms have none:
/// the work is done by the SharpCompress package. Same call and results as lzma_IOS: 1 on success,
/// anything else a failure.
/// </summary>
public class lzma_Editor
{
    /// <summary>
    /// largeFiles chose between two native routines and changes nothing here. fullPaths false puts
    /// every file flat in exctractionPath under its own name; true keeps the folders of the
    /// archive, and an archive with an entry that would land outside exctractionPath is refused
    /// before anything is written. entry, when given, unpacks only the entry of that name.
    /// </summary>
    public static int doDecompress7zip(string filePath, string exctractionPath, bool largeFiles = false, bool fullPaths = false, string entry = null)
    {
        if (!File.Exists(filePath))
        {
            return -1;
        }

        try
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(exctractionPath) ? "." : exctractionPath);
            string rootDir = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;

            using (SevenZipArchive archive = SevenZipArchive.Open(filePath))
            {
                // Where each file goes is worked out first, so a refused archive writes nothing.
                var targets = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<IArchiveEntry, string>>();
                foreach (IArchiveEntry e in archive.Entries)
                {
                    if (e.IsDirectory || e.Key == null)
                    {
                        continue;
                    }
                    if (entry != null && e.Key != entry)
                    {
                        continue;
                    }

                    string target = fullPaths
                        ? Path.GetFullPath(Path.Combine(root, e.Key))
                        : Path.GetFullPath(Path.Combine(root, Path.GetFileName(e.Key.Replace('\\', '/'))));
                    if (!target.StartsWith(rootDir, StringComparison.Ordinal))
                    {
                        return -2;
                    }
                    targets.Add(new System.Collections.Generic.KeyValuePair<IArchiveEntry, string>(e, target));
                }

                if (entry != null && targets.Count == 0)
                {
                    return -3;
                }

                foreach (var t in targets)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(t.Value));
                    using (Stream input = t.Key.OpenEntryStream())
                    using (FileStream output = new FileStream(t.Value, FileMode.Create))
                    {
                        input.CopyTo(output);
                    }
                }
            }
            return 1;
        }
        catch (Exception e)
        {
            ZensaRix.Util.Logger.LogWarning("error! decompress7zip failed: " + filePath + "\nMessage: " + e.Message);
            return -4;
        }
    }
}
