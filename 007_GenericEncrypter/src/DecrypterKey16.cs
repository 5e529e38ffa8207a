/*
 * Decrypts byte arrays with a second, separate cipher setup: a default RijndaelManaged (128-bit
 * block, CBC, PKCS7) keyed with GlobalConstants.KEY_16, whose bytes serve as both key and IV. Its
 * shown caller, Decrypter.DecryptTokenFromWS16K, passes bytes already decoded from Base64.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.IO;

namespace GenericEncrypter
{
    class DecrypterKey16
    {
        internal static  string DecryptStringFromBytes(byte[] cipherText)
        {
            // Null and zero-length input both throw ArgumentNullException, so an empty token fails
            // here rather than inside the cipher.
            if (cipherText == null || cipherText.Length <= 0)
            {
                throw new ArgumentNullException("cipherText");
            }

            // Declare the string used to hold  the decrypted text.
            string plaintext = null;

            // Create an RijndaelManaged object
            // with the specified key and IV.
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                // Key length follows from the byte count of KEY_16; with CBC, the encrypting side
                // must use the same bytes as IV or the first block decrypts wrongly.
                rijAlg.Key = GlobalConstants.KEY_16;
                rijAlg.IV = GlobalConstants.KEY_16;
                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for decryption.
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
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
