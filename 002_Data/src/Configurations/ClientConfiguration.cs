/*
 * Maps Client to the Clients table, giving column names and length limits for the profile fields.
 * Each client must link to a locality, a role and a client photo record. None of these three links
 * cascades on delete, so a locality, role or photo record that a client still references cannot be
 * deleted until the client is removed or repointed.
 */
using System.Data.Entity.ModelConfiguration;
using Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace Data.Configurations
{
    public class ClientConfiguration : EntityTypeConfiguration<Client>
    {
        public ClientConfiguration()
        {
            //table name
            ToTable("Clients");
            HasKey(x => x.Id);
            Property(p => p.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //attributes
            Property(x => x.DNI).HasColumnName("DNI");
            Property(x => x.Email).HasColumnName("Email").HasMaxLength(50);
            Property(x => x.Name).HasColumnName("Name").HasMaxLength(200);
            Property(x => x.Address).HasColumnName("Address").HasMaxLength(200);
            Property(x => x.Password).HasColumnName("Password").HasMaxLength(200);
            Property(x => x.Telephone).HasColumnName("Telephone").HasMaxLength(300);
            Property(x => x.Photo).HasColumnName("Photo");
            // Stored as a SQL date, so any time part of DayOfBorn is not kept.
            Property(x => x.DayOfBorn).HasColumnName("DayOfBorn").HasColumnType("Date");
            Property(x => x.State).HasColumnName("State");
            Property(x => x.IsAddressPublic).HasColumnName("IsAddressPublic");
            // Holds at most 15 characters.
            Property(x => x.NroWhatsapp).HasColumnName("NroWhatsapp").HasMaxLength(15);


            //foreign keys
            HasRequired<Locality>(x => x.Locality).WithMany(x => x.Clients).HasForeignKey(x => x.IdLocality).WillCascadeOnDelete(false);
            // Because the link is required, idRole is non-nullable, and every saved client must
            // point to an existing role. The seed creates these roles.
            HasRequired<Role>(x => x.Role).WithMany(x => x.Clients).HasForeignKey(x => x.idRole).WillCascadeOnDelete(false);
            // A required link, so every client must reference an existing client photo record
            // before it can be saved.
            HasRequired<RegisterClientImage>(x => x.RegPhotos).WithMany(x => x.Clients).HasForeignKey(x => x.idRegisterPhoto).WillCascadeOnDelete(false);
        }
    }
}
