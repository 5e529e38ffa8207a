/*
 * Builds a usable database connection string from a named configuration entry. Unless the entry
 * uses integrated security, it fills in a password decrypted from the Password app setting.
 * Failures are logged and rethrown to the caller.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Reflection;
using log4net;

namespace Utilities
{
    /// <summary>
    /// Clase que genera el String de conexion absoluto a la Base de Datos
    /// </summary>
    public static class ConnectionString
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private const String KEY_PASSWORD = "Password";
        private const String Message = "Error al desencriptar la contraseña";
        private static string Password => ConfigurationUtils.GetAppSettings(KEY_PASSWORD);

        /// <summary>
        /// Genera un connectionString capaz de conectar con la Base de Datos
        /// </summary>
        /// <param name="name">Nombre del connection string devuelto por GlobalValues.ConnectionStringName</param>
        /// <returns></returns>
        public static String GenerateConnectionString(String name)
        {
            // A name absent from the connectionStrings section makes the indexer return null, so
            // this line throws before any decryption is tried.
            var connectionString = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings[name].ConnectionString);

            if (!connectionString.IntegratedSecurity)
            {
                try
                {
                    log.Info("Desencriptando contraseña");

                    // The decrypted text is split on '|' and the second piece becomes the
                    // password: for "a|b|c" that is "b". Text with no '|' throws
                    // IndexOutOfRangeException, which the catch logs.
                    connectionString.Password = GenericEncrypter.Decrypter.DecryptTokenFromWS(Password).Split('|')[1];

                    log.Info("Password desenriptado correctamente!");
                }
                catch (Exception e)
                {
                    log.Error(Message,e);
                    throw e;
                }
            }

            return connectionString.ConnectionString;
        }
    }
}
