/*
 * Holds the cipher settings, key material and string templates shared by Encrypter, Decrypter and
 * DecrypterKey16. Keys are the UTF-8 bytes of the seed strings, recomputed on every property read.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace GenericEncrypter
{
    static internal class GlobalConstants
    {
        private static string SEED_KEY_32 = "REPLACE_WITH_32_CHAR_SECRET_KEY_";
        private static string SEED_KEY_16 = "REPLACE_16_CHARS";
        private static System.Text.Encoding ENCODING = Encoding.UTF8;

        static internal string ALGORITHM_NAME = (typeof(Rijndael)).Name;
        static internal int BLOCK_SIZE = 256;
        static internal int KEY_SIZE = 256;
        /// <summary>
        /// ECB handles each 256-bit block independently and ignores the IV, so separate encrypt and
        /// decrypt instances agree even though each gets its own generated IV.
        /// </summary>
        static internal CipherMode CIPHER_MODE = CipherMode.ECB;
        static internal PaddingMode PADDING = PaddingMode.PKCS7;
        public static byte[] KEY_32 { get { return ENCODING.GetBytes(SEED_KEY_32); } }
        public static byte[] KEY_16 { get { return ENCODING.GetBytes(SEED_KEY_16); } }
        static internal string TOKEN_FORMAT = "{0}|{1}";
        static internal string SITEACTIVATOR_URL = "www.activacion.example/Index.htm?typeProduct={0}&UDE={1}&UDP={2}";
        static internal string SITEACTIVATOR_UDP_FORMAT = "partnerName:={0}|password:={1}";
        static internal string TFORM_UDE_FORMAT = "UDE={0}";
        /// <summary>
        /// Returns a new RijndaelManaged on every read, so each caller's using block disposes only
        /// its own instance.
        /// </summary>
        public static RijndaelManaged ENCRYPTER
        {
            get
            {
                RijndaelManaged encrypter = new RijndaelManaged();
                encrypter.BlockSize = BLOCK_SIZE;
                encrypter.KeySize = KEY_SIZE;
                encrypter.Padding = PADDING;
                encrypter.Mode = CIPHER_MODE;
                encrypter.Key = KEY_32;
                return encrypter;
            }
        }
    }
}
