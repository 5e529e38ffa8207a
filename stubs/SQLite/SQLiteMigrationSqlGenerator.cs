/*
 * Turns EF6 migration operations into SQLite statements, at most one per operation, after taking
 * the provider manifest for the token so that column types map through AliasManifest. A foreign
 * key is written into its dependent table's CREATE TABLE only when both operations arrive in the
 * same Generate call. History inserts are rendered by the provider, with their parameters inlined
 * as literals.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Globalization;
using System.Linq;

namespace SQLiteEF6
{
    // Stand-in glue (no package serves it): SQLite DDL for EF6 migrations, in place of SQL Server's generator.
    // Just enough DDL for EF6 (automatic) migrations on SQLite.
    public class SQLiteMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> operations, string providerManifestToken)
        {
            ProviderManifest = SQLiteEF6Services.Instance.GetProviderManifest(providerManifestToken);
            var ops = operations.ToList();
            var fks = ops.OfType<AddForeignKeyOperation>().ToList(); // SQLite has no ALTER TABLE ADD CONSTRAINT: put them in CREATE TABLE
            return ops.Select(op => Sql(op, fks)).Where(s => s != null).Select(s => new MigrationStatement { Sql = s }).ToList();
        }

        string Sql(MigrationOperation op, List<AddForeignKeyOperation> fks)
        {
            switch (op)
            {
                case CreateTableOperation t:
                    var parts = t.Columns.Select(c => Q(c.Name) + " " + Column(c)).ToList();
                    if (t.PrimaryKey != null && !t.Columns.Any(c => c.IsIdentity)) parts.Add("PRIMARY KEY (" + List(t.PrimaryKey.Columns) + ")");
                    parts.AddRange(fks.Where(f => f.DependentTable == t.Name).Select(f => "FOREIGN KEY (" + List(f.DependentColumns) + ") REFERENCES "
                        + Name(f.PrincipalTable) + " (" + List(f.PrincipalColumns) + ")" + (f.CascadeDelete ? " ON DELETE CASCADE" : "")));
                    return "CREATE TABLE " + Name(t.Name) + " (\n  " + string.Join(",\n  ", parts) + "\n)";
                case CreateIndexOperation i:
                    return "CREATE " + (i.IsUnique ? "UNIQUE " : "") + "INDEX " + Index(i.Table, i.Name) + " ON " + Name(i.Table) + " (" + List(i.Columns) + ")";
                case DropIndexOperation i: return "DROP INDEX " + Index(i.Table, i.Name);
                case AddColumnOperation a:
                    var c0 = a.Column;
                    return "ALTER TABLE " + Name(a.Table) + " ADD COLUMN " + Q(c0.Name) + " " + Column(c0)
                        + (c0.IsNullable == false && c0.DefaultValue == null && c0.DefaultValueSql == null ? " DEFAULT " + Literal(c0.ClrDefaultValue) : "");
                case DropColumnOperation d: return "ALTER TABLE " + Name(d.Table) + " DROP COLUMN " + Q(d.Name);
                case DropTableOperation d: return "DROP TABLE " + Name(d.Name);
                case AddForeignKeyOperation _: return null;  // emitted inside CREATE TABLE (enforced only with PRAGMA foreign_keys = ON)
                case DropForeignKeyOperation _: return null;
                case SqlOperation s: return s.Sql;
                case HistoryOperation h: return string.Join(";\n", h.CommandTrees.Select(Dml));
                default: throw new NotSupportedException("SQLite migrations cannot do " + op.GetType().Name);
            }
        }

        string Column(ColumnModel c)
        {
            if (c.IsIdentity) return "INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL";
            var type = c.StoreType ?? ProviderManifest.GetStoreType(c.TypeUsage).EdmType.Name;
            if (c.Type == PrimitiveTypeKind.Decimal && c.Precision != null) type += "(" + c.Precision + "," + (c.Scale ?? 0) + ")";
            else if (c.MaxLength != null) type += "(" + c.MaxLength + ")";
            if (c.IsNullable == false) type += " NOT NULL";
            if (c.DefaultValueSql != null) type += " DEFAULT (" + c.DefaultValueSql + ")";
            else if (c.DefaultValue != null) type += " DEFAULT " + Literal(c.DefaultValue);
            return type;
        }

        // The __MigrationHistory insert: let the provider write the DML, then inline its parameters.
        string Dml(DbModificationCommandTree tree)
        {
            var cmd = SQLiteEF6Services.Instance.CreateCommandDefinition(ProviderManifest, tree).CreateCommand();
            var sql = cmd.CommandText;
            foreach (var p in cmd.Parameters.Cast<DbParameter>().OrderByDescending(p => p.ParameterName.Length))
                sql = sql.Replace(p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName, Literal(p.Value));
            return sql;
        }

        static string Literal(object v) =>
            v == null || v is DBNull ? "NULL"
            : v is byte[] b ? "X'" + BitConverter.ToString(b).Replace("-", "") + "'"
            : v is string s ? "'" + s.Replace("'", "''") + "'"
            : v is bool x ? (x ? "1" : "0")
            : v is DateTime d ? "'" + d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture) + "'"
            : Convert.ToString(v, CultureInfo.InvariantCulture);

        static string Q(string name) => "\"" + name + "\"";
        static string Name(string table) => Q(table.Substring(table.LastIndexOf('.') + 1)); // "dbo.Person" -> "Person"
        static string Index(string table, string name) => Q(table.Substring(table.LastIndexOf('.') + 1) + "_" + name); // index names are per database in SQLite
        static string List(IEnumerable<string> columns) => string.Join(", ", columns.Select(Q));
    }
}
