/*
 * Migration settings and seed data for VosPodesContext. Automatic migrations are on and may drop
 * columns or tables that hold data when the model changes. Seed runs after migrating to the latest
 * version. It upserts the roles, tax categories, plans, provinces and rubrics keyed by name or
 * period, then saves so they get ids. It then looks up each province and rubric by name to attach
 * its localities and sub-rubrics, and saves again.
 */
namespace Data.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Linq;
    using Entities;

    internal sealed class Configuration : DbMigrationsConfiguration<VosPodesContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
            // Lets an automatic migration drop data when the model loses a column or table,
            // instead of stopping with an error.
            AutomaticMigrationDataLossAllowed = true;
            // Identifies this context's rows in the migrations history table, and the database's
            // recorded migrations are matched against it.
            ContextKey = "Data.VosPodesContext";
        }

        /// <summary>
        /// Reference data the pages need; AddOrUpdate by name, so a restart changes nothing.
        /// Roles keep the ids the pages test: 1 Administrador, 2 Professional, 3 Client.
        /// </summary>
        protected override void Seed(VosPodesContext context)
        {
            // AddOrUpdate matches on Name, so renaming a value here adds a new row and leaves the
            // old one in place.
            context.Roles.AddOrUpdate(x => x.Name,
                new Role { Name = "Administrador" }, new Role { Name = "Professional" }, new Role { Name = "Client" });
            context.CategoryIVAs.AddOrUpdate(x => x.Name,
                new CategoryIVA { Name = "Responsable Inscripto" }, new CategoryIVA { Name = "Monotributista" },
                new CategoryIVA { Name = "Exento" }, new CategoryIVA { Name = "Consumidor Final" });
            // PagoRealizado takes the plans by position: monthly, half-yearly, yearly.
            context.Subscriptions.AddOrUpdate(x => x.Period,
                new Subscription { Period = "Mensual", Price = 500 }, new Subscription { Period = "Semestral", Price = 2700 },
                new Subscription { Period = "Anual", Price = 5000 });
            // Provinces and rubrics must exist before the helpers below run, because each helper
            // resolves its parent by these exact names.
            context.Provinces.AddOrUpdate(x => x.Name,
                new Province { Name = "Buenos Aires" }, new Province { Name = "Cordoba" }, new Province { Name = "Santa Fe" });
            context.Rubrics.AddOrUpdate(x => x.Name,
                new Rubric { Name = "Construccion" }, new Rubric { Name = "Hogar" }, new Rubric { Name = "Tecnologia" });
            // Saving first gives the new provinces and rubrics their ids, and Single in the
            // helpers queries the database, where it finds only saved rows.
            context.SaveChanges();

            Localities(context, "Buenos Aires", "La Plata", "Mar del Plata", "Bahia Blanca");
            Localities(context, "Cordoba", "Cordoba Capital", "Villa Maria", "Rio Cuarto");
            Localities(context, "Santa Fe", "Rosario", "Santa Fe Capital", "Rafaela");
            SubRubrics(context, "Construccion", "Albañil", "Electricista", "Plomero");
            SubRubrics(context, "Hogar", "Jardinero", "Pintor", "Cerrajero");
            SubRubrics(context, "Tecnologia", "Tecnico de PC", "Programador", "Tecnico de celulares");
            // Writes the localities and sub-rubrics added by the helpers.
            context.SaveChanges();
        }

        /// <summary>
        /// Resolves the province id by exact name, where Single throws if none or more than one
        /// match, and upserts each locality under that id.
        /// </summary>
        private static void Localities(VosPodesContext context, string province, params string[] localities)
        {
            var id = context.Provinces.Single(x => x.Name == province).Id;
            // Keyed by Name only, so an existing locality with the same name is updated to point
            // at this province rather than added a second time.
            context.Localities.AddOrUpdate(x => x.Name, localities.Select(x => new Locality { Name = x, IdProvince = id }).ToArray());
        }

        /// <summary>
        /// Same pattern for sub-rubrics: finds the rubric by exact name and upserts each sub-rubric
        /// under its id.
        /// </summary>
        private static void SubRubrics(VosPodesContext context, string rubric, params string[] subRubrics)
        {
            var id = context.Rubrics.Single(x => x.Name == rubric).Id;
            // Keyed by Name only, so a sub-rubric name that already exists is moved to this
            // rubric.
            context.SubRubrics.AddOrUpdate(x => x.Name, subRubrics.Select(x => new SubRubric { Name = x, IdRubric = id }).ToArray());
        }
    }
}
