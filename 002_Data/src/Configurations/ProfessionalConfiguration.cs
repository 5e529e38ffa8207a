/*
 * Maps the Professional entity to the Professionals table for Entity Framework's fluent model:
 * key, column names and types, string lengths, then five required links to lookup entities. The
 * constructor only records this mapping, which takes effect once the configuration is added to the
 * model builder.
 */
using Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Data.Configurations
{
    public class ProfessionalConfiguration : EntityTypeConfiguration<Professional>
    {
        public ProfessionalConfiguration()
        {
            ToTable("Professionals");
            HasKey(x => x.Id);
            // Identity means the database assigns Id on insert, so a new Professional's Id is only
            // filled in after SaveChanges.
            Property(p => p.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The "Date" column type keeps only the calendar day, so any time part of
            // Registereddate is dropped on save; note the column is named Registered.
            Property(x => x.Registereddate).HasColumnName("Registered").HasColumnType("Date");
            Property(x => x.Email).HasColumnName("Email").HasMaxLength(50);
            Property(x => x.Name).HasColumnName("Name").HasMaxLength(200);
            Property(x => x.DNI).HasColumnName("DNI");
            Property(x => x.DayOfBorn).HasColumnName("DayOfBorn").HasColumnType("Date");
            Property(x => x.Address).HasColumnName("Address").HasMaxLength(100);
            Property(x => x.WorkHour).HasColumnName("WorkHour").HasMaxLength(200);
            Property(x => x.References).HasColumnName("References").HasMaxLength(500);
            Property(x => x.Passowrd).HasColumnName("Passowrd").HasMaxLength(500);
            Property(x => x.Presentation).HasColumnName("Presentation").HasMaxLength(500);
            Property(x => x.Telephone).HasColumnName("Telephone").HasMaxLength(300);
            Property(x => x.Instagram).HasColumnName("Instagram").HasMaxLength(200);
            Property(x => x.Facebook).HasColumnName("Facebook").HasMaxLength(200);
            Property(x => x.SecureLife).HasColumnName("SecureLife");
            Property(x => x.License).HasColumnName("License").HasMaxLength(200);
            Property(x => x.Service).HasColumnName("Service").HasMaxLength(500);
            Property(x => x.IsActive).HasColumnName("IsActive");
            Property(x => x.IsAddressPublic).HasColumnName("IsAddressPublic");
            // Each max length becomes the column size and is checked by EF validation on save, so
            // a NroWhatsapp longer than 15 characters fails.
            Property(x => x.NroWhatsapp).HasColumnName("NroWhatsapp").HasMaxLength(15);

            //Relationships

            this.HasRequired(x => x.Locality)
                .WithMany(x => x.Professionals)
                .HasForeignKey(x => x.idLocality)
                .WillCascadeOnDelete(false);

            this.HasRequired(x => x.SubRubric)
                .WithMany(x => x.Professionals)
                .HasForeignKey(x => x.idSubRubric)
                .WillCascadeOnDelete(false);

            this.HasRequired(x => x.CategoryIVA)
                .WithMany(x => x.Professionals)
                .HasForeignKey(x => x.idCategoryIVA)
                .WillCascadeOnDelete(false);

            this.HasRequired(x => x.Role)
                .WithMany(x => x.Professionals)
                .HasForeignKey(x => x.idRole)
                .WillCascadeOnDelete(false);

            // The key property idRegisterPhoto is not named after the RegPhotos navigation, so the
            // pairing is stated here.
            this.HasRequired(x => x.RegPhotos)
                .WithMany(x => x.Professionals)
                .HasForeignKey(x => x.idRegisterPhoto)
                .WillCascadeOnDelete(false);

        }
    }
}
