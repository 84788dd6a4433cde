namespace Pomelo.DotNetClient
{
    class apprc4 
    {
        /**
         * Creates new RC4 Cipher.
         * @param key the RC4 encryption key.
         * @param drop the number of bytes to drop at the front of the RC4 stream before
         *   returning encrypted ciphertext.
         */
        public apprc4(byte[] key, int drop)
        {
            // This is the RC4 key schedule. key must be non-empty, because i % key.Length divides
            // by its length.
            s = new int[256];

            while (i < s.Length)
                s[i] = i++;

            for (i = j = 0; i < 256; i++)
            {
                // & binds looser than +, so the whole sum is masked to 0..255.
                j = j + key[i % key.Length] + s[i] & 0xFF;
                Swap(s, i, j);
            }

            i = j = 0;
            // Ciphering a zero buffer of length drop throws away that many keystream bytes. A drop
            // of 0 skips nothing.
            Cipher(new byte[drop]);
        }

        /**
         * Encrypt/decrypt bytes via RC4.
         * @param data buffer with bytes to transform
         */
        private void Cipher(byte[] data)
        {
            Cipher(data, 0, data.Length);
        }

        /// <summary>
        /// The data is transformed in place. Encrypting and decrypting are the same operation.
        /// State carries over between calls, so calls must follow stream order, and each direction
        /// needs its own instance.
        /// </summary>
        public void Cipher(byte[] data, int offset, int length)
        {
            for (int k = length; k > 0; k--) {
                i = i + 1 & 0xFF;
                j = j + s[i] & 0xFF;
                Swap(s, i, j);
                data[offset] = (byte) (data[offset++] ^ s[s[i] + s[j] & 0xFF]);
            }
        }

        private static void Swap<T>(T[] s, int i, int j)
        {
            T c = s[i];
            s[i] = s[j];
            s[j] = c;
        }

        private int i, j;

        private int[] s;
    }
}
