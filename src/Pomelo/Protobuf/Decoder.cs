/*
 * Reads protobuf-style varints, 7 bits per byte with the low group first, and zigzag-maps them to
 * signed values.
 */
using System;

namespace Pomelo.Protobuf
{
	public class Decoder
	{
        /// <summary>
        /// Bytes 0xAC 0x02 give 44 + 2*128 = 300 with length 2; scanning stops at the first byte
        /// below 128 or at the array end.
        /// </summary>
        public static uint decodeUInt32(int offset, byte[] bytes, out int length)
        {
            uint result = 0;
            length = 0;
            for (int i = offset; i < bytes.Length; ++i)
            {
                length++;
                uint b = Convert.ToUInt32( bytes[i]);
                result += Convert.ToUInt32((b & 0x7f) * Math.Pow(2, (7*(i-offset))));
                if (b < 128)
                    break;
            }
            return result;
        }

		public static uint decodeUInt32(byte[] bytes)
		{   
			int length;
            return decodeUInt32(0, bytes, out length);
		}
		
		/// <summary>
		/// Zigzag mapping: n=3 gives -(3+1)/2 = -2, n=4 gives 4/2 = 2.
		/// </summary>
		public static int decodeSInt32(byte[] bytes)
		{
			uint n = decodeUInt32(bytes);
			int flag = ((n % 2) == 1) ? -1 : 1;
		    return Convert.ToInt32((n % 2 + n) / 2 * flag);
		}
	}
}
