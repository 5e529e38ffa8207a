/*
 * Maps Contact to the Contacts table. Only ToIdProfessional is configured as a foreign key.
 * FromIdClient, FromIdProfessional and EstadoContacto are mapped as plain columns with no
 * relationship, so the database does not check what they point at.
 */
using Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Data.Configurations
{
    public class ContactConfiguration : EntityTypeConfiguration<Contact>
    {
        public ContactConfiguration()
        {
            //table name
            ToTable("Contacts");
            HasKey(x => x.Id);
            Property(p => p.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //attributes
            Property(x => x.FromIdClient).HasColumnName("FromIdClient");
            Property(x => x.FromIdProfessional).HasColumnName("FromIdProfessional");
            Property(x => x.ToIdProfessional).HasColumnName("ToIdProfessional");
            Property(x => x.EstadoContacto).HasColumnName("EstadoContacto");
            // The client name and professional email are each limited to 50 characters.
            Property(x => x.NombreCliente).HasColumnName("NombreCliente").HasMaxLength(50);
            Property(x => x.EmailProfessional).HasColumnName("EmailProfessional").HasMaxLength(50);

            // A required link without cascade: a professional who still has contacts cannot be
            // deleted until those contacts are removed.
            HasRequired<Professional>(x => x.Professional).WithMany(x => x.contacts).HasForeignKey(x => x.ToIdProfessional).WillCascadeOnDelete(false);
        }
    }
}
