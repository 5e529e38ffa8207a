/*
 * Maps the Rubric entity to the Rubrics table: identity Id and a Name of at most 100 characters;
 * subrubrics point to it through IdRubric.
 */
using Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Data.Configurations
{
    public class RubricConfiguration : EntityTypeConfiguration<Rubric>
    {
        public RubricConfiguration()
        {
            ToTable("Rubrics");
            HasKey(x => x.Id);
            Property(p => p.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("Name").HasMaxLength(100);
        }
    }
}
