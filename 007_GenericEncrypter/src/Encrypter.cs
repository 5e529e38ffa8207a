/*
 * Builds encrypted tokens: each payload is prefixed with the current tick count, encrypted with
 * GlobalConstants.ENCRYPTER, Base64-encoded and, for URL use, URL-encoded. GenerateSAUrl and
 * GenerateTFormToken first flatten a dictionary into "key:=value" pairs joined by '|', then place
 * the tokens into templates from GlobalConstants. Decrypter reverses these steps.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.IO;

namespace GenericEncrypter
{
    public class Encrypter
    {
        public static string GenerateTokenForUrl(string texto) { return GenerateToken(texto, true); }
        public static string GenerateTokenForWS(string texto) { return GenerateToken(texto, false); }

        /// <summary>
        /// Makes two tokens, UDE from the dictionary and UDP from partnerName and password;
        /// typeProduct goes into the URL unencoded.
        /// </summary>
        public static string GenerateSAUrl(string typeProduct, Dictionary<string, string> dictionary, string partnerName, string password)
        {
            string qs = string.Empty;
            string udpData = string.Format(GlobalConstants.SITEACTIVATOR_UDP_FORMAT, partnerName, password);

            foreach (KeyValuePair<string, string> kvp in dictionary)
            {
                qs += kvp.Key + ":=" + kvp.Value + "|";
            }
            // Drops the final '|': {a:1, b:2} gives "a:=1|b:=2". An empty dictionary leaves qs
            // empty and Substring(0, -1) throws ArgumentOutOfRangeException; ':=' or '|' inside
            // keys or values is not escaped.
            qs = qs.Substring(0, qs.Length - 1);

            string token = GenerateTokenForUrl(qs);
            string udp = GenerateTokenForUrl(udpData);

            return string.Format(GlobalConstants.SITEACTIVATOR_URL, typeProduct, token, udp);

        }

        public static String GenerateTFormToken(Dictionary<string, string> dictionary)
        {
            String qs = String.Empty;

            foreach (KeyValuePair<string, string> kvp in dictionary)
            {
                qs += kvp.Key + ":=" + kvp.Value + "|";
            }
            // Same flattening and empty-dictionary behaviour as GenerateSAUrl.
            qs = qs.Substring(0, qs.Length - 1);

            String token = GenerateTokenForUrl(qs);

            return String.Format(GlobalConstants.TFORM_UDE_FORMAT, token);
        }

        private static string Encrypt(string plainText)
        {
            byte[] encrypted = EncryptStringToBytes(plainText);
            return System.Convert.ToBase64String(encrypted);
        }

        private static string GenerateToken(string data, bool encoded)
        {
            // Local-time ticks make tokens differ even for equal data: "x" becomes "<ticks>|x"
            // before encryption.
            long timestamp = System.DateTime.Now.Ticks;

            string plainText = string.Format(GlobalConstants.TOKEN_FORMAT, timestamp, data);

            string token = Encrypt(plainText);
            if (encoded) {
                // Base64 can contain '+', '/' and '=', which UrlEncode escapes so the token
                // survives in a query string.
                return System.Web.HttpUtility.UrlEncode(token);
            }
            return token;
        }

        private static byte[] EncryptStringToBytes(string plainText)
        {
            // Declare the stream used to encrypt to an in memory
            // array of bytes.
            byte[] encrypted;
            using (Rijndael rijAlg = GlobalConstants.ENCRYPTER)
            {

                // Create a encrytor to perform the stream transform.
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);


                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            //Write all data to the stream.
                            swEncrypt.Write(plainText);
                        }
                        // Disposing the StreamWriter closes the CryptoStream, which writes the
                        // final padded block; reading the MemoryStream only after that keeps the
                        // last block.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }


            // Return the encrypted bytes from the memory stream.
            return encrypted;
        }
    }
}
