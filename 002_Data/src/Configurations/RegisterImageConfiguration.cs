/*
 * Maps the RegisterImage entity to its own RegistersImages table, with an identity key and
 * PhotoDNI and PhotoProfile stored in columns named ImageDNI and ImageProfile.
 */
using Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Data.Configurations
{
    public class RegisterImageConfiguration : EntityTypeConfiguration<RegisterImage>
    {
        public RegisterImageConfiguration()
        {
            ToTable("RegistersImages");
            HasKey(x => x.Id);
            Property(p => p.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PhotoDNI).HasColumnName("ImageDNI");
            Property(x => x.PhotoProfile).HasColumnName("ImageProfile");
            

        }
    }
}
