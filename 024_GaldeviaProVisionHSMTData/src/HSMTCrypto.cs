using System;
using System.Security.Cryptography;
using System.Text;

namespace Galdevia.ProVision.Common
{
    /// <summary>
    /// Encrypts the station credentials the tool ships: AES in output feedback mode (OFB), the key
    /// stream made by AES in ECB mode from a random initialisation vector.
    /// </summary>
    public class HSMTCrypto
    {
        public enum ENCODING
        {
            HEX
        };

        public enum KEYSIZEBITS
        {
            BITS128 = 128
        };

        public enum MODE
        {
            OFB
        };

        private const int BLOCK_SIZE = 16;

        /// <summary>
        /// The key is given in the encoding, with the key size's bits; the result, in the same
        /// encoding, is the initialisation vector followed by the encrypted UTF-8 text.
        /// </summary>
        public static string EncryptString(string key, string text, ENCODING encoding, KEYSIZEBITS keySize, MODE mode)
        {
            byte[] keyBytes = FromHex(key ?? string.Empty);
            if (keyBytes.Length * 8 != (int)keySize)
            {
                throw new ArgumentException("The key must have " + (int)keySize + " bits.");
            }
            byte[] plain = Encoding.UTF8.GetBytes(text);
            byte[] result = new byte[BLOCK_SIZE + plain.Length];
            byte[] stream = new byte[BLOCK_SIZE];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(stream);
            }
            Array.Copy(stream, result, BLOCK_SIZE);

            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                aes.Key = keyBytes;
                using (ICryptoTransform ecb = aes.CreateEncryptor())
                {
                    for (int i = 0; i < plain.Length; i++)
                    {
                        // Each key stream block is the encrypted previous one, the first the vector's.
                        if (i % BLOCK_SIZE == 0)
                        {
                            stream = ecb.TransformFinalBlock(stream, 0, BLOCK_SIZE);
                        }
                        result[BLOCK_SIZE + i] = (byte)(plain[i] ^ stream[i % BLOCK_SIZE]);
                    }
                }
            }
            return BitConverter.ToString(result).Replace("-", "");
        }

        private static byte[] FromHex(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            }
            return bytes;
        }
    }
}
