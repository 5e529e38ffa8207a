/*
 * Static helpers over the application's configuration file. App settings are read as strings and
 * can be converted to a requested type. Connection strings are delegated to ConnectionString,
 * which may decrypt a password.
 */
using System.Configuration;

namespace Utilities
{
    public static class ConfigurationUtils
    {
        /// <summary>
        /// Obtiene un valor del archivo de Configuracion y lo pasa al tipo de dato especificado
        /// </summary>
        /// <typeparam name="T">Tipo de Dato</typeparam>
        /// <param name="key">Clave de Configuración</param>
        /// <returns></returns>
        public static T GetAppSettings<T>(string key)
        {
			// A missing key yields null, which converts to null for reference types but throws for
			// value types such as int.
			return ConversionUtils.Convert<T>(GetAppSettings(key));
        }
        /// <summary>
        /// Gets the app settings.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public static string GetAppSettings(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
        /// <summary>
        /// Obtiene el connection string de una base de datos
        /// </summary>
        /// <param name="name">Nombre</param>
        /// <returns></returns>
        public static string GetConnectionString(string name)
        {
            return ConnectionString.GenerateConnectionString(name);
        }
    }
}
