using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace RalbeFen.Classes
{
    public static class Function
    {
        /// <summary>
        /// AES keyed by key, with an IV taken from key as well, so the same text always gives the same
        /// output. Each byte of the result is written as two letters from 'a' to 'p', so it serves as a
        /// bare SQL identifier and inside a string literal.
        /// </summary>
        public static string Encript(string text, string key, string caller)
        {
            using (Aes aes = Create(key))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                var letters = new StringBuilder(cipher.Length * 2);
                foreach (byte b in cipher)
                {
                    letters.Append((char)('a' + (b >> 4))).Append((char)('a' + (b & 15)));
                }
                return letters.ToString();
            }
        }

        /// <summary>
        /// The reverse of Encript. Text that it cannot decrypt throws, with a message naming the caller.
        /// </summary>
        public static string Decript(string text, string key, string caller)
        {
            try
            {
                if (text.Length % 2 != 0) throw new FormatException("the text has an odd length.");
                byte[] cipher = new byte[text.Length / 2];
                for (int i = 0; i < cipher.Length; i++)
                {
                    int high = text[2 * i] - 'a', low = text[2 * i + 1] - 'a';
                    if (high < 0 || high > 15 || low < 0 || low > 15) throw new FormatException("the text holds other characters than 'a' to 'p'.");
                    cipher[i] = (byte)(high << 4 | low);
                }
                using (Aes aes = Create(key))
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(caller + " : cannot decrypt, " + ex.Message, ex);
            }
        }

        private static Aes Create(string key)
        {
            Aes aes = Aes.Create();
            aes.Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(key));
            aes.IV = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(key));
            return aes;
        }

        /// <summary>
        /// The first processor's ProcessorId, or null when no ID can be read (Mono has no WMI and throws
        /// NotImplementedException), so that no stored ID equals it.
        /// </summary>
        public static string GetProcessorId()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor"))
                {
                    foreach (ManagementBaseObject processor in searcher.Get())
                    {
                        return processor["ProcessorId"]?.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
