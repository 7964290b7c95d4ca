/*
 * Encrypt derives 64 bytes from the key string by PBKDF2 with a fixed salt, and uses the first 32
 * as the AES key and the last 32 as the HMAC-SHA256 key. It returns Base64 of the MAC (32 bytes),
 * the IV (16) and the cipher text, and Decrypt checks that MAC before it decrypts anything. For
 * example, five UTF-8 bytes pad to one 16-byte block, so the output is 32 + 16 + 16 = 64 bytes, or
 * 88 Base64 characters.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SEERSync
{
    /// <summary>
    /// Encrypts stored values with AES under a key derived from a key string, as Base64 text of
    /// MAC, IV and cipher text. The MAC makes Decrypt with another key throw.
    /// </summary>
    public static class EncDec
    {
        private static readonly byte[] m_Salt = Encoding.ASCII.GetBytes("SEERSync.EncDec");

        public static string Encrypt(string text, string key)
        {
            byte[] keys = new Rfc2898DeriveBytes(key, m_Salt, 1000).GetBytes(64);
            using (Aes aes = Aes.Create())
            {
                aes.Key = keys.Take(32).ToArray();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                // Aes.Create gives a fresh random IV, so the same text encrypts differently each
                // time; the IV travels in front of the cipher text.
                byte[] body = aes.IV.Concat(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length)).ToArray();
                byte[] mac = new HMACSHA256(keys.Skip(32).ToArray()).ComputeHash(body);
                return Convert.ToBase64String(mac.Concat(body).ToArray());
            }
        }

        public static string Decrypt(string text, string key)
        {
            // Without this, "" would parse to no bytes, fail the MAC check and throw.
            if (text == "") return "";
            byte[] keys = new Rfc2898DeriveBytes(key, m_Salt, 1000).GetBytes(64);
            byte[] data = Convert.FromBase64String(text);
            byte[] body = data.Skip(32).ToArray();
            if (!new HMACSHA256(keys.Skip(32).ToArray()).ComputeHash(body).SequenceEqual(data.Take(32)))
                throw new CryptographicException("The value was not encrypted with this key.");
            using (Aes aes = Aes.Create())
            {
                aes.Key = keys.Take(32).ToArray();
                aes.IV = body.Take(16).ToArray();
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(body, 16, body.Length - 16));
            }
        }
    }
}
