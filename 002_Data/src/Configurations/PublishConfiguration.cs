/*
 * Maps the Publish entity to the Publishes table and ties each publication to one Locality, one
 * Professional and one SubRubric through required, non-nullable foreign keys.
 */
using Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Data.Configurations
{
    public class PublishConfiguration : EntityTypeConfiguration<Publish>
    {
        public PublishConfiguration()
        {
            ToTable("Publishes");
            HasKey(x => x.Id);
            Property(p => p.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The "DateTime" column type keeps the time of creation, unlike the date-only columns
            // on Professional.
            Property(x => x.DateCreate).HasColumnName("DateCreate").HasColumnType("DateTime");
            Property(x => x.Title).HasColumnName("Title").HasMaxLength(50);
            Property(x => x.Descripcion).HasColumnName("Descripcion").HasMaxLength(500);

            this.HasRequired(x => x.Locality)
                .WithMany(x => x.publishes)
                .HasForeignKey(x => x.idLocality)
                .WillCascadeOnDelete(false);

            // With cascade delete off, a professional who still has publications cannot be deleted
            // until those Publish rows are gone.
            this.HasRequired(x => x.Professional)
                .WithMany(x => x.Publishes)
                .HasForeignKey(x => x.idProfessional)
                .WillCascadeOnDelete(false);

            this.HasRequired(x => x.SubRubric)
                .WithMany(x => x.publishes)
                .HasForeignKey(x => x.idSubRubric)
                .WillCascadeOnDelete(false);

        }
    }
}
