/*
 * Turns an object into an XML string with XmlSerializer, writing UTF-16 bytes to memory and
 * decoding them back; any failure yields an empty string.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
namespace Altavia.Utility.Fwk.Common
{
    public static class Serializer<T>
    {
        public static string Serialize(T clase)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                // Uses the runtime type rather than T, so a null argument throws here and ends in
                // the empty result.
                XmlSerializer xs = new XmlSerializer(clase.GetType());
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.Unicode);
                xs.Serialize(xmlTextWriter, clase);
                return UnicodeByteArrayToString(memoryStream.ToArray());
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }




        private static string UnicodeByteArrayToString(Byte[] characters)
        {
            UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
            string constructedString = unicodeEncoding.GetString(characters);
            // Drops the byte order mark the Unicode writer emits first.
            return (constructedString.Substring(1));
        }



    }
}
