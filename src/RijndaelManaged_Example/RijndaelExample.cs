/*
 * Encrypts and decrypts strings with Rijndael set to a 128-bit key and block, which is AES-128 in
 * the default CBC mode, returning and taking Base64 text. The single-argument pair uses the KEY
 * and IV constants. The pair taking an IV uses a second key literal with the caller's IV, so text
 * must be decrypted with the overload that matches how it was encrypted. WebServices.SendScore
 * uses the constant-key Encrypt.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace RijndaelManaged_Example
{
    class RijndaelExample
    {
        /// <summary>
        /// Both constants are decoded from Base64 on every call, and each must decode to 16 bytes
        /// to match KeySize and BlockSize.
        /// </summary>
        public const string KEY = "XehE09IMGQqY6niz+azZGQ==";
        public const string IV =  "MTIzNDU2Nzg5MDEyMzQ1Ng==";

        public static string Encrypt(string plainText)
        {
            // An empty string is also rejected with ArgumentNullException, not only null.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");

            byte[] encrypted;

            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.KeySize = 128;
                rijAlg.BlockSize = 128;
                rijAlg.Key = Convert.FromBase64String(KEY);
                // Zero padding fills the last block with 0 bytes, so 20 bytes of UTF-8 text become
                // 32 bytes of ciphertext and 44 Base64 characters; text that is already a multiple
                // of 16 bytes gets no padding.
                rijAlg.Padding = PaddingMode.Zeros;
                rijAlg.IV = Convert.FromBase64String(IV);

                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    // StreamWriter writes UTF-8, and leaving this block disposes the writer and
                    // the CryptoStream, which flushes the final padded block into msEncrypt, so
                    // ToArray must come after it.
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    using (var swEncrypt = new StreamWriter(csEncrypt))
                    {
                        swEncrypt.Write(plainText);
                    }

                    encrypted = msEncrypt.ToArray();
                }
                rijAlg.Clear();
            }

            return Convert.ToBase64String(encrypted);
        }


        public static string Encrypt(string plainText, byte[] iv)
        {
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
                 byte[] encrypted;
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {

                rijAlg.KeySize = 128;
                rijAlg.BlockSize = 128;
                rijAlg.Key = Convert.FromBase64String("BASE64_AES128_SECONDARY_KEY_PLACEHOLDER");
                rijAlg.Padding = PaddingMode.Zeros;
                // iv must be 16 bytes for a 128-bit block, or setting it throws.
                rijAlg.IV = iv;

                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    using (var swEncrypt = new StreamWriter(csEncrypt))
                    {
                        swEncrypt.Write(plainText);
                    }

                    encrypted = msEncrypt.ToArray();
                }
            }

            return Convert.ToBase64String(encrypted);
        }


        public static string Decrypt(string encryptedText)
        {
            if (encryptedText == null || encryptedText.Length <= 0)
                throw new ArgumentNullException("encryptedText");

            string plaintext = null;
            // Throws FormatException on text that is not valid Base64.
            byte[] encrypted = Convert.FromBase64String(encryptedText);
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.KeySize = 128;
                rijAlg.BlockSize = 128;
                rijAlg.Key = Convert.FromBase64String(KEY);
                // The padding mode and key must match Encrypt, and zero padding is not stripped on
                // decryption, so the result can end in '\0' characters.
                rijAlg.Padding = PaddingMode.Zeros;
                rijAlg.IV = Convert.FromBase64String(IV);

                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                using (MemoryStream msDecrypt = new MemoryStream(encrypted))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                    {

                        // StreamReader decodes the bytes as UTF-8 by default and reads until the
                        // CryptoStream has decrypted the last block.
                        plaintext = srDecrypt.ReadToEnd();
                    }
                }
                rijAlg.Clear();
            }
            return plaintext;
        }

        public static string Decrypt(string encryptedText,byte[] iv)
        {
            if (encryptedText == null || encryptedText.Length <= 0)
                throw new ArgumentNullException("encryptedText");

            string plaintext = null;
            byte[] encrypted = Convert.FromBase64String(encryptedText);
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.KeySize = 128;
                rijAlg.BlockSize = 128;
                rijAlg.Clear();
                rijAlg.Key = Convert.FromBase64String("BASE64_AES128_SECONDARY_KEY_PLACEHOLDER");
                // This must be the same 16-byte IV that was given to the IV-taking Encrypt for
                // this text.
                rijAlg.IV = iv;
                rijAlg.Padding = PaddingMode.Zeros;

           
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(Convert.FromBase64String("BASE64_AES128_SECONDARY_KEY_PLACEHOLDER"), iv);

                using (MemoryStream msDecrypt = new MemoryStream(encrypted))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                    {

                        plaintext = srDecrypt.ReadToEnd();
                    }
                }
                rijAlg.Clear();
            }
            return plaintext;
        }



      }
    }
