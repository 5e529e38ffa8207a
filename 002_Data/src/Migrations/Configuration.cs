namespace Data.Migrations
{
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<VosPodesContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
            // Automatic migrations may drop columns or tables when the model shrinks, losing their
            // data.
            AutomaticMigrationDataLossAllowed = true;
            // Must stay constant; migration history rows are matched by this key.
            ContextKey = "Data.VosPodesContext";
        }

        protected override void Seed(VosPodesContext context)
        {
            context.SaveChanges();
        }
    }
}
