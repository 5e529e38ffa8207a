// Example for 007_GenericEncrypter: token round trips, the site-activator URL and the TForm token.
using System;
using System.Collections.Generic;
using System.Web;
using GenericEncrypter;

class Program
{
    static void Main()
    {
        // WS token: what Utilities.ConnectionString decrypts to get the database password (the part after '|').
        string wsToken = Encrypter.GenerateTokenForWS("ClaveBase#2024");
        string ws = Decrypter.DecryptTokenFromWS(wsToken);
        Console.WriteLine("GenerateTokenForWS   : " + wsToken);
        Console.WriteLine("DecryptTokenFromWS   : " + ws + "  -> password " + ws.Split('|')[1]);

        // URL token: accepted URL-encoded or already decoded from the query string.
        string urlToken = Encrypter.GenerateTokenForUrl("idCliente=42&email=ana@correo.example");
        Console.WriteLine("GenerateTokenForUrl  : " + urlToken);
        Console.WriteLine("DecryptTokenFromUrl  : " + Decrypter.DecryptTokenFromUrl(urlToken) + "  (encoded)");
        Console.WriteLine("DecryptTokenFromUrl  : " + Decrypter.DecryptTokenFromUrl(HttpUtility.UrlDecode(urlToken)) + "  (decoded)");

        var datos = new Dictionary<string, string> { { "cuit", "20123456789" }, { "plan", "Anual" } };
        string saUrl = Encrypter.GenerateSAUrl("VOSPODES", datos, "partnerDemo", "pw123");
        var qs = HttpUtility.ParseQueryString(saUrl.Substring(saUrl.IndexOf('?') + 1));
        Console.WriteLine("GenerateSAUrl        : " + saUrl);
        Console.WriteLine("  UDE decrypted      : " + Decrypter.DecryptTokenFromUrl(qs["UDE"]));
        Console.WriteLine("  UDP decrypted      : " + Decrypter.DecryptTokenFromUrl(qs["UDP"]));

        string tform = Encrypter.GenerateTFormToken(datos);
        Console.WriteLine("GenerateTFormToken   : " + tform);
        Console.WriteLine("  UDE decrypted      : " + Decrypter.DecryptTokenFromUrl(tform.Substring("UDE=".Length)));
    }
}
