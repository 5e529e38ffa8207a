using Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Data.Configurations
{
    public class SuscriptionConfiguration : EntityTypeConfiguration<Subscription>
    {
        public SuscriptionConfiguration()
        {
            // Table name keeps the Suscriptions spelling while the entity is Subscription; both
            // must stay as the database expects.
            ToTable("Suscriptions");
            HasKey(x => x.Id);
            Property(p => p.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Decimal with no precision given falls back to the provider's default scale, so
            // fractional prices may be rounded.
            Property(x => x.Price).HasColumnName("Price").HasColumnType("Decimal");
            Property(x => x.Period).HasColumnName("Period").HasMaxLength(20);


        }
    }
}
