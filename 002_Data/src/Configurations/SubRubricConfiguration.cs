/*
 * Maps the SubRubric entity to the SubRubrics table and links each one to exactly one Rubric.
 */
using Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Data.Configurations
{
    public class SubRubricConfiguration : EntityTypeConfiguration<SubRubric>
    {
        public SubRubricConfiguration()
        {
            ToTable("SubRubrics");
            HasKey(x => x.Id);
            Property(p => p.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("Name").HasMaxLength(100);

            // Cascade delete is not switched off here, so EF's conventions decide what deleting a
            // Rubric does to its subrubrics.
            this.HasRequired(s => s.Rubric)
                .WithMany(g => g.SubRubrics)
                .HasForeignKey(s => s.IdRubric);
        }
    }
}
