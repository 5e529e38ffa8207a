/*
 * Lets EF6 run on SQLite by delegating commands and manifest tokens to the provider services that
 * SQLiteProviderFactory hands out. It builds the manifest itself by reflection and wraps it in
 * AliasManifest, which also accepts the store type names date, datetime2, smalldatetime, money and
 * numeric. Command text has last_rows_affected() replaced with changes(), and CHARINDEX and
 * REVERSE are registered as scalar functions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Migrations.Sql;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;

namespace SQLiteEF6
{
    // Stand-in glue (no package serves it): lets EF6 use SQLite in place of SQL Server.
    // Wraps System.Data.SQLite.EF6's (internal) SQLiteProviderServices so that it runs on System.Data.SQLite 2.0.4 + the OS libsqlite3.
    public sealed class SQLiteEF6Services : DbProviderServices
    {
        public const string InvariantName = "System.Data.SQLite";
        public static readonly SQLiteEF6Services Instance = new SQLiteEF6Services();
        static readonly DbProviderServices Inner = (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));
        readonly ConcurrentDictionary<string, DbProviderManifest> manifests = new ConcurrentDictionary<string, DbProviderManifest>();

        static SQLiteEF6Services()
        {
            SQLiteFunction.RegisterFunction(typeof(CharIndexFunction)); // for connections opened from now on
            SQLiteFunction.RegisterFunction(typeof(ReverseFunction));
        }

        SQLiteEF6Services()
        {
            AddDependencyResolver(new SingletonDependencyResolver<Func<MigrationSqlGenerator>>(() => new SQLiteMigrationSqlGenerator(), InvariantName));
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree tree)
        {
            var cmd = Inner.CreateCommandDefinition(((AliasManifest)manifest).Inner, tree).CreateCommand();
            // last_rows_affected() lives only in the bundled SQLite.Interop library; changes() is the core SQLite equivalent.
            cmd.CommandText = cmd.CommandText.Replace("last_rows_affected()", "changes()");
            return CreateCommandDefinition(cmd);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection) => Inner.GetProviderManifestToken(connection);

        /// <summary>
        /// There is one manifest per token, and a null token is kept under the empty string. If two
        /// calls for a new token run at once, GetOrAdd may run NewManifest more than once for that
        /// token, but it keeps only one result.
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string token) => manifests.GetOrAdd(token ?? "", NewManifest);

        // An SQLite database "exists" once it has a table (opening a connection creates the file anyway).
        protected override bool DbDatabaseExists(DbConnection connection, int? timeout, StoreItemCollection items)
        {
            var wasOpen = connection.State == ConnectionState.Open;
            if (!wasOpen) connection.Open();
            try
            {
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE type = 'table'";
                    return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
                }
            }
            finally { if (!wasOpen) connection.Close(); }
        }

        protected override void DbCreateDatabase(DbConnection connection, int? timeout, StoreItemCollection items)
        {
            connection.Open(); // SQLite creates the file; migrations create the tables
            connection.Close();
        }

        // SQLiteProviderManifest's constructor calls SQLiteConnection.ParseConnectionString(string,bool,bool),
        // which System.Data.SQLite 2.0.4 no longer has; build the manifest without that call.
        static DbProviderManifest NewManifest(string token)
        {
            const BindingFlags F = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            var type = typeof(SQLiteProviderFactory).Assembly.GetType("System.Data.SQLite.EF6.SQLiteProviderManifest", true);
            var manifest = FormatterServices.GetUninitializedObject(type);
            var xml = (XmlReader)type.GetMethod("GetProviderManifest", F).Invoke(null, null);
            var doc = XDocument.Load(xml);
            typeof(DbXmlEnabledProviderManifest).GetConstructor(F, null, new[] { typeof(XmlReader) }, null).Invoke(manifest, new[] { doc.CreateReader() });
            var options = new SortedList<string, string>(StringComparer.OrdinalIgnoreCase);
            var builder = new DbConnectionStringBuilder();
            try { builder.ConnectionString = token; } catch (ArgumentException) { }
            foreach (string key in builder.Keys) options[key] = Convert.ToString(builder[key]);
            type.GetMethod("SetFromOptions", F).Invoke(manifest, new object[] { options });
            return new AliasManifest((DbProviderManifest)manifest, doc);
        }
    }

    // Adds SQL Server store type names that the SQLite manifest lacks (HasColumnType("Date") etc.) as aliases.
    sealed class AliasManifest : DbXmlEnabledProviderManifest
    {
        static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>
            { { "date", "datetime" }, { "datetime2", "datetime" }, { "smalldatetime", "datetime" }, { "money", "decimal" }, { "numeric", "decimal" } };
        internal readonly DbProviderManifest Inner;

        internal AliasManifest(DbProviderManifest inner, XDocument doc) : base(AddAliases(doc))
        {
            Inner = inner;
        }

        static XmlReader AddAliases(XDocument doc)
        {
            var types = doc.Root.Elements().First(e => e.Name.LocalName == "Types");
            foreach (var a in Aliases)
            {
                var t = new XElement(types.Elements().First(e => (string)e.Attribute("Name") == a.Value));
                t.SetAttributeValue("Name", a.Key);
                types.Add(t);
            }
            return doc.CreateReader();
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            string target;
            if (Aliases.TryGetValue(storeType.EdmType.Name.ToLowerInvariant(), out target))
                storeType = TypeUsage.Create(Inner.GetStoreTypes().First(t => t.Name == target), storeType.Facets);
            return Inner.GetEdmType(storeType);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var u = Inner.GetStoreType(edmType);
            return TypeUsage.Create(GetStoreTypes().First(t => t.Name == u.EdmType.Name), u.Facets);
        }

        protected override XmlReader GetDbInformation(string informationType) => null;
    }

    // The SQL generator turns IndexOf/Contains/StartsWith/EndsWith into CHARINDEX(find, text) and REVERSE(text),
    // which only the bundled SQLite.Interop library had.
    [SQLiteFunction(Name = "CHARINDEX", Arguments = 2, FuncType = FunctionType.Scalar)]
    sealed class CharIndexFunction : SQLiteFunction
    {
        public override object Invoke(object[] args) =>
            args[0] is DBNull || args[1] is DBNull ? (object)DBNull.Value : Convert.ToString(args[1]).IndexOf(Convert.ToString(args[0]), StringComparison.Ordinal) + 1;
    }

    [SQLiteFunction(Name = "REVERSE", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class ReverseFunction : SQLiteFunction
    {
        public override object Invoke(object[] args) =>
            args[0] is DBNull ? (object)DBNull.Value : new string(Convert.ToString(args[0]).Reverse().ToArray());
    }
}
