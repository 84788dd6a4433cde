/*
 * Routes compression requests to an archive implementation chosen from a file extension. Compress
 * looks at the destination path, Decompress at the source path, and GetImpl maps ".7z" to the LZMA
 * class and ".zip" to the Ionic-based class. Any other extension logs a warning and makes the call
 * return false. A new implementation object is created for every call, so no state carries over
 * between operations. The zip path checks that every entry resolves inside the destination before
 * it extracts anything. The LZMA path calls a native binding chosen by runtime platform.
 */
using System.IO;
using ZensaRix.Util;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    public class CompressBridge : ICompress
    {
        public bool Compress(string srcPath, string desPath)
        {
            var ret = false;
            // The destination's extension picks the format, so compressing to out/pack.7z selects
            // LZMA. The switch is case-sensitive, so pack.7Z falls to the warning branch and the
            // result is false.
            var cpr = GetImpl(Path.GetExtension(desPath));
            if (cpr != null)
            {
                ret = cpr.Compress(srcPath, desPath);
            }
            return ret;
        }

        public bool Decompress(string srcPath, string desPath)
        {
            var ret = false;
            // Decompression keys on the source archive's extension, because the archive is the
            // input here.
            var cpr = GetImpl(Path.GetExtension(srcPath));
            if (cpr != null)
            {
                ret = cpr.Decompress(srcPath, desPath);
            }
            return ret;
        }

        /// <summary>
        /// Returns null for an unknown extension, and both public methods turn that null into a
        /// false result.
        /// </summary>
        private CompressImpl GetImpl(string fileExt)
        {
            switch (fileExt)
            {
                case ".7z":
                    return new Compress_LZMA();
                case ".zip":
                    return new Compress_GZIP();
                default:
                    Logger.LogWarning("Unkown compress file extension [" + fileExt + "]");
                    break;
            }
            return null;
        }
    }



    public abstract class CompressImpl
    {
        public abstract bool Compress(string srcPath, string desPath);
        public abstract bool Decompress(string srcPath, string desPath);
    }

    public class Compress_LZMA : CompressImpl
    {
        public override bool Compress(string srcPath, string desPath)
        {
            return false;
        }


        public override bool Decompress(string srcPath, string desPath)
        {
            try
            {
                int ret;
                // Only iPhone and Android builds use their own bindings; every other platform,
                // including the editor, uses the editor binding.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    ret = lzma_IOS.doDecompress7zip(srcPath, desPath, false, false);
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    ret = lzma_Android.doDecompress7zip(srcPath, desPath, false, false);
                }
                else
                {
                    ret = lzma_Editor.doDecompress7zip(srcPath, desPath, false, false);
                }
                // The native routine reports success as 1. Any other code is logged with the path
                // and mapped to false.
                if (ret != 1)
                {
                    Logger.LogWarning("error! Decompress failed! ret=" + ret + "srcPath=" + srcPath);
                    return false;
                }
                Logger.LogMsg("succeed unzip file [" + srcPath + "]");
                return true;
            }
            catch (System.Exception e)
            {
                // Exceptions from the native call are logged with their message and turned into
                // false instead of propagating.
                Logger.LogWarning("error! fail to decompress file:" + srcPath + "\nMessage: " + e.Message);
                return false;
            }
        }


    }

    public class Compress_GZIP : CompressImpl
    {
        public override bool Compress(string srcPath, string desPath)
        {
            return false;
        }


        public override bool Decompress(string srcPath, string desPath)
        {             
            bool ret = false;
            try
            {
                // The archive is opened before extraction so its entry names can be inspected. It
                // is disposed explicitly on both the rejected path and the extracted path.
                var zipFile = new Ionic.Zip.ZipFile(srcPath);

                if (!EntriesStayInside(zipFile, desPath))
                {
                    zipFile.Dispose();
                    Logger.LogWarning("error! fail to decompress file:" + srcPath + "\nMessage: entry path outside of destination");
                    return false;
                }

                // Files that already exist under the destination are replaced without prompting.
                zipFile.ExtractAll(desPath, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                zipFile.Dispose();
                
                Logger.LogMsg("succeed unzip file [" + srcPath + "]");
                ret = true;
            }
            catch (System.Exception e)
            {
                Logger.LogWarning("error! fail to decompress file:" + srcPath + "\nMessage: " + e.Message);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Returns true only if every entry resolves to the destination folder or somewhere beneath
        /// it.
        /// </summary>
        private static bool EntriesStayInside(Ionic.Zip.ZipFile zipFile, string desPath)
        {
            // An empty or null destination means the current directory. The same root is combined
            // with each entry below, so both sides of the comparison agree.
            var root = string.IsNullOrEmpty(desPath) ? "." : desPath;
            var basePath = Path.GetFullPath(root);
            // The trailing separator blocks sibling-prefix matches. With a base of /data/out/, a
            // target such as /data/outside/f is rejected even though its text starts with
            // /data/out.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }

            foreach (var entry in zipFile)
            {
                // GetFullPath collapses .. segments. With root /data/out, the entry ../etc/x
                // becomes /data/etc/x, which fails the prefix test.
                var target = Path.GetFullPath(Path.Combine(root, entry.FileName));
                // The second test admits an entry that resolves to the destination folder itself,
                // because that full path has no trailing separator.
                if (!target.StartsWith(basePath, System.StringComparison.Ordinal) &&
                    !(target + Path.DirectorySeparatorChar).Equals(basePath, System.StringComparison.Ordinal))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
