/*
 * Maps the RegisterClientImage entity to the RegistersClientsImages table with an identity key,
 * storing PhotoDNI and PhotoProfile in columns named ImageDNI and ImageProfile.
 */
using Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Data.Configurations
{
    public class RegisterClientImageConfiguration : EntityTypeConfiguration<RegisterClientImage>
    {
        public RegisterClientImageConfiguration()
        {
            ToTable("RegistersClientsImages");
            HasKey(x => x.Id);
            Property(p => p.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PhotoDNI).HasColumnName("ImageDNI");
            Property(x => x.PhotoProfile).HasColumnName("ImageProfile");


        }
    }
}
