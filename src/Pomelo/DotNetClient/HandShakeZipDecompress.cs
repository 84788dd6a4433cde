/*
 * Inflates a zlib-compressed byte array and returns its contents as UTF-8 text, or an empty string
 * when nothing comes out.
 */
using System;
using System.IO;
using System.Text;
using Ionic.Zlib;

namespace Pomelo.DotNetClient
{
    public class HandShakeZipDecompress
    {
        public static string Decompress(byte[] byteSrc)
        {
            ZlibStream zipStream = new ZlibStream(new MemoryStream(byteSrc),
                             CompressionMode.Decompress);
            byte[] tmpBuf = new byte[4096];
            MemoryStream destStrm = new MemoryStream();
            int totalBytesRead = -1;
            // Reads in 4096-byte chunks until Read returns 0, appending each chunk to the
            // in-memory output.
            while((totalBytesRead = zipStream.Read(tmpBuf,0,4096)) > 0)
            {
                destStrm.Write(tmpBuf,0,totalBytesRead);
            }
            // An empty result is reported on the console rather than thrown.
            if(destStrm.ToArray() == null || 0 >= destStrm.ToArray().Length )
            {
                System.Console.Write("HandShakeZipDecompress Decompress null!");
                return string.Empty;
            }
            return Encoding.UTF8.GetString(destStrm.ToArray());
        }
    }
}
