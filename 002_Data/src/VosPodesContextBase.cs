/*
 * Entity Framework context: it exposes a DbSet for each entity, registers the table mappings and
 * stores every string property as varchar. Its constructor installs an initializer that migrates
 * the database to the latest version, so the first use of a context in a process applies pending
 * migrations and runs the seed. It also implements Entry for the interface so repositories can
 * reach the change tracker.
 */
namespace Data
{
    using Data.Configurations;
    using Data.Interfaces;
    using Entities;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    /// <summary>
    /// Ties this context to the configuration class that selects the SQL Server provider and the
    /// default connection factory.
    /// </summary>
    [DbConfigurationType(typeof(VosPodesContextConfiguration))]
    public abstract class VosPodesContextBase : DbContext, IVosPodesContext
    {
        public virtual DbSet<CategoryIVA> CategoryIVAs { get; set; }

        public virtual DbSet<Client> Clients { get; set; }

        public virtual DbSet<Locality> Localities { get; set; }

        public virtual DbSet<Province> Provinces { get; set; }

        public virtual DbSet<SubRubric> SubRubrics { get; set; }

        public virtual DbSet<Role> Roles { get; set; }

        public virtual DbSet<Rubric> Rubrics { get; set; }

        public virtual DbSet<Comentario> Comentarios { get; set; }

        public virtual DbSet<Subscription> Subscriptions { get; set; }

        public virtual DbSet<Payment> Payments { get; set; }

        public virtual DbSet<Professional> Professionals { get; set; }

        public virtual DbSet<Contact> Contacts { get; set; }

        protected VosPodesContextBase(string connectionString) : base(connectionString)
        {
            // SetInitializer is static and keyed by context type. It is registered for
            // VosPodesContext, the type that the migrations configuration is written for.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<VosPodesContext, Data.Migrations.Configuration>());

        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            // Applied before the mapping classes, so every string column is non-Unicode varchar
            // unless a mapping sets another type.
            modelBuilder.Properties<string>().Configure(x => x.HasColumnType("varchar"));
            // Each configuration supplies table names, keys, lengths and relationships, and the
            // model contains only the mappings added here plus Code First conventions.
            modelBuilder.Configurations.Add(new ClientConfiguration());
            modelBuilder.Configurations.Add(new LocalityConfiguration());
            modelBuilder.Configurations.Add(new ProvinceConfiguration());
            modelBuilder.Configurations.Add(new SubRubricConfiguration());
            modelBuilder.Configurations.Add(new CategoryIVAConfiguration());
            modelBuilder.Configurations.Add(new ProfessionalConfiguration());
            modelBuilder.Configurations.Add(new RoleConfiguration());
            modelBuilder.Configurations.Add(new ComentarioConfiguration());
            modelBuilder.Configurations.Add(new SuscriptionConfiguration());
            modelBuilder.Configurations.Add(new PaymentConfiguration());
            modelBuilder.Configurations.Add(new ContactConfiguration());
            modelBuilder.Configurations.Add(new RubricConfiguration());
            modelBuilder.Configurations.Add(new PublishConfiguration());
            modelBuilder.Configurations.Add(new RegisterImageConfiguration());
            modelBuilder.Configurations.Add(new RegisterClientImageConfiguration());
        }


        public override int SaveChanges()
        {
            return base.SaveChanges();
        }

        /// <summary>
        /// Forwards IDbContext.Entry to DbContext.Entry, returning the tracker entry used to read
        /// or set an entity's values and state.
        /// </summary>
        DbEntityEntry<TEntity> IDbContext.Entry<TEntity>(TEntity entity) => base.Entry(entity);
    }
}
