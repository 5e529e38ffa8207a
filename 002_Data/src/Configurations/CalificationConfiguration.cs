/*
 * Maps Calification to the Califications table with an identity key, a review text of at most 100
 * characters and two id columns.
 */
using Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Data.Configurations
{
    public class CalificationConfiguration : EntityTypeConfiguration<Calification>
    {
        public CalificationConfiguration()
        {
            //table name
            ToTable("Califications");
            HasKey(x => x.Id);
            Property(p => p.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //attributes
            Property(x => x.Review).HasColumnName("Review").HasMaxLength(100);
            Property(x => x.IdUsuario).HasColumnName("IdUsuario");
            // The IdProfesional property is stored in a column named IdProfessional, so raw SQL
            // must use the column name.
            Property(x => x.IdProfesional).HasColumnName("IdProfessional");

        }
    }
}
