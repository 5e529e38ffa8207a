// Example for 009_AltaviaUtilityFwkCommonSecurity: Encrip (config key round trip, secure strings) and Login.GetUser
// against the user-role servlet named by App.config (run it with examples/run.sh security, which starts the stand-in).
using System;
using System.Linq;
using Altavia.Utility.Fwk.Common.Security;
using Altavia.Utility.Fwk.Common.Security.UserRoleHelper;
using Altavia.Utility.Fwk.Common.Security.UserRoleHelper.Entities;
using Microsoft.Win32;

class Program
{
    static void Main()
    {
        // Host part: the seed Encrip reads from the registry (a value made up for this machine; App.config's
        // VosPodes.AuthPassServlet was encrypted with it).
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\TELECOM INTERNET\UTOPIA"))
            key.SetValue("ClaveEncriptMatrix", "SemillaEjemploVosPodes");

        var secure = Encrip.ToSecureString("ServletPass2024");
        Console.WriteLine("ToSecureString length : " + secure.Length);
        Console.WriteLine("ToInsecureString      : " + Encrip.ToInsecureString(secure));
        string encrypted = Encrip.EncryptKeyConfig(secure);
        Console.WriteLine("EncryptKeyConfig      : " + encrypted);
        Console.WriteLine("DecryptKeyConfig      : " + Encrip.ToInsecureString(Encrip.DecryptKeyConfig(encrypted)));

        var login = new Login();
        User user = login.GetUser("VosPodes", new User { UserName = "jperez", Pass = Encrip.ToSecureString("Clave123") }, "VosPodes");
        Console.WriteLine("\nGetUser jperez        : system " + user.Sistema.Name + ", password after sign-in: '" + Encrip.ToInsecureString(user.Pass) + "'");
        foreach (Application app in user.Sistema.Applications)
            Console.WriteLine("  application " + app.Name + ": " + string.Join(", ", app.Profiles.Select(p => p.Nombre)));
        Console.WriteLine("ExistApplication(Pagos)   : " + user.ExistApplication(new[] { "Pagos" }));
        Console.WriteLine("ExistApplication(Ventas)  : " + user.ExistApplication(new[] { "Ventas" }));
        Console.WriteLine("ExistRole(administrador)  : " + user.ExistRole("administrador"));
        Console.WriteLine("ExistRole(Operador)       : " + user.ExistRole("Operador"));

        try
        {
            login.GetUser("VosPodes", new User { UserName = "jperez", Pass = Encrip.ToSecureString("mala") }, "VosPodes");
        }
        catch (Exception ex)
        {
            Console.WriteLine("\nGetUser jperez, wrong password refused: " + ex.Message);
        }
    }
}
