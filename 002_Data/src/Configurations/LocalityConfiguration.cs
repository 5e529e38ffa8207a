/*
 * Maps Locality to the Localities table. Each locality belongs to exactly one province through
 * IdProvince, and since no cascade setting is given, Code First's default applies: deleting a
 * province deletes its localities.
 */
using System.Data.Entity.ModelConfiguration;
using Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace Data.Configurations
{
    public class LocalityConfiguration : EntityTypeConfiguration<Locality>
    {
        public LocalityConfiguration()
        {
            //table name
            ToTable("Localities");
            HasKey(x => x.Id);
            Property(p => p.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //attributes
            Property(x => x.Name).HasColumnName("Name").HasMaxLength(200);

            //foreign keys
            HasRequired<Province>(s => s.Province).WithMany(g => g.Localities).HasForeignKey(s => s.IdProvince);
        }
    }
}
