using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Altavia.Utility.Fwk.Common.Security;
using Altavia.Utility.Fwk.Common.Security.UserRoleHelper;
using Altavia.Utility.Fwk.Common.Security.UserRoleHelper.Entities;
using Microsoft.Win32;
using Xunit;
using Xunit.Abstractions;

// Under Mono, the first System.Web HttpUtility call (007's URL tokens) swaps ConfigurationManager over to the web
// configuration, and AppSettings is empty from then on in a process that is not a web application; so the classes
// run one at a time, these first.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("LibrariesTests.SecurityTestsFirst", "LibrariesTests")]

namespace LibrariesTests
{
    public class SecurityTestsFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName.EndsWith(".SecurityTests") ? 0 : 1);
        }
    }

    // Host part for Encrip: the registry seed App.config's AuthPassServlet was encrypted with (Mono's registry kept in the
    // test's output folder), and the user-role servlet stand-in on the address App.config names.
    public class SecurityFixture : IDisposable
    {
        private readonly UserRoleServlet.Servlet servlet;

        public SecurityFixture()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\TELECOM INTERNET\UTOPIA"))
                key.SetValue("ClaveEncriptMatrix", "SemillaEjemploVosPodes");
            servlet = new UserRoleServlet.Servlet(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.xml"));
            servlet.Start("http://127.0.0.1:8098/");
        }

        public void Dispose()
        {
            servlet.Stop();
        }
    }

    // L3: 009 Encrip + Login.GetUser.
    public class SecurityTests : IClassFixture<SecurityFixture>
    {
        private static User Sign(string name, string pass)
        {
            return new User { UserName = name, Pass = Encrip.ToSecureString(pass) };
        }

        [Fact]
        public void KeyConfig_RoundTripsThroughSecureStrings()
        {
            string encrypted = Encrip.EncryptKeyConfig(Encrip.ToSecureString("Pass ñ 1"));
            Assert.NotEqual(string.Empty, encrypted);
            Assert.Equal("Pass ñ 1", Encrip.ToInsecureString(Encrip.DecryptKeyConfig(encrypted)));
            Assert.Equal(0, Encrip.DecryptKeyConfig("not base64!").Length);

            // a machine without the registry key (a fresh registry, read by a new AppDomain) uses the default key
            string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            AppDomain domain = AppDomain.CreateDomain("SinClave", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(RoundTripWithoutKey);
                Assert.Equal("Otra 2", domain.GetData("resultado"));
            }
            finally
            {
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            }
        }

        static void RoundTripWithoutKey()
        {
            AppDomain.CurrentDomain.SetData("resultado",
                Encrip.ToInsecureString(Encrip.DecryptKeyConfig(Encrip.EncryptKeyConfig(Encrip.ToSecureString("Otra 2")))));
        }

        [Fact]
        public void GetUser_KnownUser_GetsApplicationsAndProfiles()
        {
            User user = new Login().GetUser("VosPodes", Sign("jperez", "Clave123"), "VosPodes");

            Assert.Equal(new[] { "GESTION_CLIENTES:ADMINISTRADOR", "PAGOS:TESORERIA" },
                user.Sistema.Applications.SelectMany(a => a.Profiles.Select(p => a.Name + ":" + p.Nombre)).ToArray());
            Assert.Equal(0, user.Pass.Length);
            Assert.True(user.ExistApplication(new[] { "Ventas", "pagos" }));
            Assert.False(user.ExistApplication(new[] { "Ventas" }));
            Assert.True(user.ExistRole("Tesoreria"));
            Assert.False(user.ExistRole("Operador"));
        }

        [Theory]
        [InlineData("jperez", "mala", "Algunos de los datos ingresados es incorrecto.")]
        [InlineData("nadie", "Clave123", "Algunos de los datos ingresados es incorrecto.")]
        [InlineData("lruiz", "Otra5678", "No posee permisos para el ingreso a nuestro sistema.")]
        public void GetUser_Refused(string name, string pass, string message)
        {
            var ex = Assert.Throws<Exception>(() => new Login().GetUser("VosPodes", Sign(name, pass), "VosPodes"));
            Assert.Equal(message, ex.Message);
        }
    }
}
