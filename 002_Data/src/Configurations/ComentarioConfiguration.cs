/*
 * Maps Comentario to the Comments table with a message of at most 500 characters and required
 * links to a professional and a client.
 */
using System.Data.Entity.ModelConfiguration;
using Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace Data.Configurations
{
    public class ComentarioConfiguration : EntityTypeConfiguration<Comentario>
    {
        public ComentarioConfiguration()
        {
            //table name
            ToTable("Comments");
            HasKey(x => x.Id);
            Property(p => p.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //attributes
            Property(x => x.Message).HasColumnName("Message").HasMaxLength(500);
            //foreign keys
            HasRequired<Professional>(s => s.Professional).WithMany(g => g.Comentarios).HasForeignKey(s => s.IdProfessional);
            // No WillCascadeOnDelete is given for either link, so the Code First default for
            // required links applies: deleting the client or the professional also deletes their
            // comments.
            HasRequired<Client>(s => s.client).WithMany(g => g.Comentarios).HasForeignKey(s => s.idClient);
        }
    }
}
