/*
 * Code-based Entity Framework setup for the context: it registers the SQL Server provider under
 * the System.Data.SqlClient name, uses SqlConnectionFactory as the default connection factory and
 * sets the initializer that migrates to the latest version.
 */
namespace Data
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.SqlServer;

    class VosPodesContextConfiguration : DbConfiguration
    {
        public VosPodesContextConfiguration()
        {
            SetProviderServices("System.Data.SqlClient", SqlProviderServices.Instance);
            SetDefaultConnectionFactory(new SqlConnectionFactory());
            SetDatabaseInitializer(new MigrateDatabaseToLatestVersion<VosPodesContext, Data.Migrations.Configuration>());
            
        }
    }
}
