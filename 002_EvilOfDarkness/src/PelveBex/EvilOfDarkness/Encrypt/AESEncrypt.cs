/*
 * Encrypts and decrypts byte arrays with Rijndael in CBC mode with PKCS7 padding. The key and IV
 * are each derived once, when the type initializes, by hashing a fixed string with MD5. Every call
 * builds a fresh cipher through CreateCipher, so both directions share the same key and IV.
 */
using System.IO;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Security.Cryptography;
using System.Text;

namespace PelveBex.EvilOfDarkness.Encrypt
{
    public static class AESEncrypt
    {
        private static readonly string key = MD5Hash("AES_KEY_PLACEHOLDER");
        private static readonly string iv = MD5Hash("AES_IV_PLACEHOLDER");

        /// <summary>
        /// Returns the 32-character lowercase hex form of the 16-byte MD5 digest of the ASCII bytes
        /// of source.
        /// </summary>
        private static string MD5Hash(string source)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            var hash = md5.ComputeHash(Encoding.ASCII.GetBytes(source));

            var builder = new StringBuilder();
            foreach (var value in hash)
                builder.AppendFormat("{0:x2}", value);

            return builder.ToString();
        }

        /// <summary>
        /// Returns an empty array for null, empty or odd-length input. Otherwise
        /// SoapHexBinary.Parse decodes two hex digits per byte, so 32 characters give 16 bytes.
        /// </summary>
        private static byte[] GetBytesFromHexString(string str)
        {
            var bytes = new byte[0];
            if (!string.IsNullOrEmpty(str) && str.Length % 2 == 0)
            {
                var hexBinary = SoapHexBinary.Parse(str);
                bytes = hexBinary.Value;
            }

            return bytes;
        }

        private static RijndaelManaged CreateCipher()
        {
            var cipher = new RijndaelManaged();
            cipher.KeySize = 256;
            cipher.BlockSize = 128;
            cipher.Mode = CipherMode.CBC;
            cipher.Padding = PaddingMode.PKCS7;
            cipher.Key = GetBytesFromHexString(key);
            cipher.IV = GetBytesFromHexString(iv);
            return cipher;
        }

        public static byte[] Encrypt(byte[] input)
        {
            var cipher = CreateCipher();
            var transform = cipher.CreateEncryptor(cipher.Key, cipher.IV);

            using (var memoryStream = new MemoryStream())
            {
                // The CryptoStream must be disposed before ToArray so the final padded block is
                // flushed. ToArray still works afterwards, even though disposing the CryptoStream
                // closes the MemoryStream.
                using (var cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(input, 0, input.Length);
                }
                return memoryStream.ToArray();
            }
        }

        public static byte[] Decrypt(byte[] input)
        {
            var cipher = CreateCipher();
            // With no arguments, CreateDecryptor uses the cipher's current Key and IV, the same
            // pair Encrypt passes explicitly. Input that is not a whole, correctly padded
            // ciphertext makes the stream throw when it is disposed.
            var transform = cipher.CreateDecryptor();

            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(input, 0, input.Length);
                }
                return memoryStream.ToArray();
            }
        }
    }
}
