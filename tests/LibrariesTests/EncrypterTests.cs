/*
 * Round-trips the tokens made by Encrypter through Decrypter. Each decrypted token is a run of
 * digits, a pipe, then the payload, and only that shape and the payload are checked.
 */
using System.Collections.Generic;
using System.Web;
using GenericEncrypter;
using Xunit;

namespace LibrariesTests
{
    // L1: 007 tokens.
    public class EncrypterTests
    {
        [Fact]
        public void WsAndUrlTokens_DecryptToTimestampAndText()
        {
            string ws = Decrypter.DecryptTokenFromWS(Encrypter.GenerateTokenForWS("Clave#1"));
            // Splitting on '|' puts the text at index 1 only while the text itself contains no
            // pipe.
            Assert.Matches(@"^\d+\|Clave#1$", ws);
            Assert.Equal("Clave#1", ws.Split('|')[1]); // as Utilities.ConnectionString reads the password

            string url = Encrypter.GenerateTokenForUrl("id=42&x=a b");
            // The URL token decrypts the same whether or not it was URL-decoded first.
            Assert.EndsWith("|id=42&x=a b", Decrypter.DecryptTokenFromUrl(url));
            Assert.EndsWith("|id=42&x=a b", Decrypter.DecryptTokenFromUrl(HttpUtility.UrlDecode(url)));
        }

        [Fact]
        public void SiteActivatorUrlAndTFormToken_CarryTheEncryptedPairs()
        {
            // Each pair becomes a "|key:=value" segment, in dictionary insertion order.
            var data = new Dictionary<string, string> { { "cuit", "20123456789" }, { "plan", "Anual" } };

            string saUrl = Encrypter.GenerateSAUrl("VOSPODES", data, "partner", "pw");
            Assert.StartsWith("www.activacion.example/Index.htm?typeProduct=VOSPODES&UDE=", saUrl);
            // The UDE parameter carries the data pairs and UDP the partner name and password.
            // ParseQueryString URL-decodes both values before they are decrypted.
            var qs = HttpUtility.ParseQueryString(saUrl.Substring(saUrl.IndexOf('?') + 1));
            Assert.EndsWith("|cuit:=20123456789|plan:=Anual", Decrypter.DecryptTokenFromUrl(qs["UDE"]));
            Assert.EndsWith("|partnerName:=partner|password:=pw", Decrypter.DecryptTokenFromUrl(qs["UDP"]));

            string tform = Encrypter.GenerateTFormToken(data);
            Assert.StartsWith("UDE=", tform);
            // The token form is "UDE=" followed by the token, so Substring(4) strips that prefix.
            Assert.EndsWith("|cuit:=20123456789|plan:=Anual", Decrypter.DecryptTokenFromUrl(tform.Substring(4)));
        }
    }
}
