using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Keyboard.Core
{
    /// <summary>
    /// Triple DES over the text's UTF-16 bytes, behind the byte order mark that CryptConstants names;
    /// the key's UTF-16 bytes are cut or padded to CryptConstants.Operation.KeySize. The result is Base64.
    /// </summary>
    public static class CryptTool
    {
        public static string Encrypt(string text, string key)
        {
            var data = CryptConstants.Operation.UnicodeOrderPrefix.Concat(Encoding.Unicode.GetBytes(text)).ToArray();
            using (var des = Create(key))
            using (var encryptor = des.CreateEncryptor())
            {
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// Throws CryptographicException when the text was not encrypted with this key.
        /// </summary>
        public static string Decrypt(string text, string key)
        {
            var data = Convert.FromBase64String(text);
            using (var des = Create(key))
            using (var decryptor = des.CreateDecryptor())
            {
                var plain = decryptor.TransformFinalBlock(data, 0, data.Length);
                var prefix = CryptConstants.Operation.UnicodeOrderPrefix;
                if (plain.Length < prefix.Length || !plain.Take(prefix.Length).SequenceEqual(prefix))
                    throw new CryptographicException("The key does not fit the text.");
                return Encoding.Unicode.GetString(plain, prefix.Length, plain.Length - prefix.Length);
            }
        }

        private static TripleDES Create(string key)
        {
            var keyBytes = new byte[CryptConstants.Operation.KeySize];
            var source = Encoding.Unicode.GetBytes(key ?? string.Empty);
            Array.Copy(source, keyBytes, Math.Min(source.Length, keyBytes.Length));
            var des = TripleDES.Create();
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            des.Key = keyBytes;
            return des;
        }
    }
}
