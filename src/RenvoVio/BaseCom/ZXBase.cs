/*
 * Hashes text with MD5 into a lower-case hex string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace RenvoVio.BaseCom
{
    public class ZXBase
    {
        /// <summary>MD5 of the UTF-8 text as 32 lower-case hex digits; null gives "".</summary>
        public static string getMD5String(string text)
        {
            if (text == null)
                return string.Empty;
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                // MD5 gives 16 bytes, and "x2" writes each one as two lower-case hex digits, hence
                // the capacity of 32.
                StringBuilder sb = new StringBuilder(32);
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
