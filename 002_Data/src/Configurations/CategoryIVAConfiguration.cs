/*
 * Maps CategoryIVA to the CategoriesIVA table: an identity key plus a Name column of at most 100
 * characters.
 */
using System.Data.Entity.ModelConfiguration;
using Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace Data.Configurations
{
    public class CategoryIVAConfiguration : EntityTypeConfiguration<CategoryIVA>
    {
        public CategoryIVAConfiguration()
        {
            //table name
            ToTable("CategoriesIVA");
            HasKey(x => x.Id);
            // Identity means the database assigns Id on insert, and any value set in code before
            // saving is not written.
            Property(p => p.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //attributes
            Property(x => x.Name).HasColumnName("Name").HasMaxLength(100);
        }
    }
}
