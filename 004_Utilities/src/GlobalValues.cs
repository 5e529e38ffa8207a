/*
 * Exposes configuration-derived values as properties that re-read configuration on every access,
 * with no caching. The connection string is found in two steps: the app setting
 * "ConnectionString.Name" names the connectionStrings entry, which ConnectionString then turns
 * into a full string, decrypting the password each time.
 */
namespace Utilities
{
    /// <summary>
    /// Values of configuration from app/web.config
    /// </summary>
    public static class GlobalValues
    {

        private const string VosPodes_CONNECTION_STRING_NAME = "ConnectionString.Name";
        private const string VosPodes_LOGGER_NAME = "Logger";

        /// <summary>
        /// Obtiene el connection string absoluto a la Base de Datos
        /// </summary>
        public static string VosPodesConnectionString => ConfigurationUtils.GetConnectionString(ConnectionStringName);

        /// <summary>
        /// Obtiene el nombre del logger
        /// </summary>
        public static string VosPodesLoggerName => ConfigurationUtils.GetAppSettings(VosPodes_LOGGER_NAME);

        /// <summary>
        /// Obtiene el nombre del connection string de los valores de configuración
        /// </summary>
        public static string ConnectionStringName => ConfigurationUtils.GetAppSettings(VosPodes_CONNECTION_STRING_NAME);
    }
}
