/*
 * Maps Subscription to the Suscriptions table: a period label of at most 20 characters and a
 * decimal price.
 */
using System.Data.Entity.ModelConfiguration;
using Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace Data.Configurations
{
    public class SuscriptionConfiguration : EntityTypeConfiguration<Subscription>
    {
        public SuscriptionConfiguration()
        {
            ToTable("Suscriptions");
            // The database assigns the key on insert.
            HasKey(x => x.Id);
            Property(p => p.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //attributes
            Property(x => x.Period).HasColumnName("Period").HasMaxLength(20);
            Property(x => x.Price).HasColumnName("Price").HasColumnType("Decimal");
        }
    }
}
