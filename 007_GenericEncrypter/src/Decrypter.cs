/*
 * Turns Base64 tokens back into plaintext strings. URL and web-service tokens go through
 * DecryptStringFromBytes with the 256-bit Rijndael settings from GlobalConstants.ENCRYPTER, the
 * same settings Encrypter uses, while the 16K variant hands off to DecrypterKey16. The returned
 * text still carries the "ticks|" prefix that Encrypter.GenerateToken adds.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace GenericEncrypter
{
    public class Decrypter
    {
        public static string DecryptTokenFromUrl(string urlToken)
        {
            byte[] encrypted;
            // Raw Base64 parses directly; a still URL-encoded token holds '%' escapes, which make
            // FromBase64String throw and send it to the decoding path, where a second failure
            // propagates to the caller.
            try
            {
                encrypted = Convert.FromBase64String(urlToken);
            }
            catch
            {
                // si falla es porque es un token ya decodificado fuera de la QueryString
                string decodedToken = System.Web.HttpUtility.UrlDecode(urlToken);
                encrypted = Convert.FromBase64String(decodedToken);
            }
            return DecryptStringFromBytes(encrypted);
        }

        public static string DecryptTokenFromWS(string token)
        {
            byte[] encrypted = Convert.FromBase64String(token);
            return DecryptStringFromBytes(encrypted);
        }

        /// <summary>
        /// Same Base64 step as DecryptTokenFromWS, but decrypts with DecrypterKey16's key and
        /// default mode, which no Encrypter method produces.
        /// </summary>
        public static string DecryptTokenFromWS16K(string token)
        {
            // to decode base 64
            byte[] encrypted = System.Convert.FromBase64String(token);
            return DecrypterKey16.DecryptStringFromBytes(encrypted);
        }

        /// <summary>
        /// ENCRYPTER builds a fresh instance on each read, so disposing it here affects no other
        /// call; in ECB mode the IV passed to CreateDecryptor plays no part.
        /// </summary>
        private static string DecryptStringFromBytes(byte[] cipherText)
        {
            // Declare the string used to hold  the decrypted text.
            string plaintext = null;

            // Create an RijndaelManaged object
            // with the specified key and IV.
            using (Rijndael rijAlg = GlobalConstants.ENCRYPTER)
            {
                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for decryption.
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        // StreamReader decodes as UTF-8 by default, matching the StreamWriter
                        // default used when encrypting; a wrong key or corrupt bytes can surface
                        // here as a CryptographicException when the PKCS7 padding does not check
                        // out.
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }

            return plaintext;
        }
    }
}
