using System.Data.Entity.ModelConfiguration;
using Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace Data.Configurations
{
    /// <summary>
    /// Subscription plans, referenced by payments.
    /// </summary>
    public class SuscriptionConfiguration : EntityTypeConfiguration<Subscription>
    {
        public SuscriptionConfiguration()
        {
            //table name
            ToTable("Subscriptions");
            HasKey(x => x.Id);
            Property(p => p.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //attributes
            Property(x => x.Name).HasColumnName("Name").HasMaxLength(50);
            Property(x => x.Price).HasColumnName("Price");
        }
    }
}
