/*
 * Maps Payment to the Payment table. Each payment records a date and a price and must point at
 * both the paying professional and the subscription plan. Neither link cascades, so a professional
 * or plan that has payments cannot be deleted.
 */
using System.Data.Entity.ModelConfiguration;
using Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace Data.Configurations
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal, which is enough because the
    /// context that registers it is in the same assembly.
    /// </summary>
    class PaymentConfiguration : EntityTypeConfiguration<Payment>
    {
        public PaymentConfiguration()
        {
            //table name
            ToTable("Payment");
            HasKey(x => x.Id);
            Property(p => p.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //attributes
            Property(x => x.Date).HasColumnName("Date").HasColumnType("Date");
            Property(x => x.Price).HasColumnName("Price");
            


            //INNER JOIN
            HasRequired<Professional>(x => x.Professional).WithMany(x => x.Payments)
            .HasForeignKey(x => x.idProfessional)
            .WillCascadeOnDelete(false);

            // The foreign key property is idSuscription, while the navigation on Subscription is
            // the Payment collection.
            HasRequired<Subscription>(x => x.Subscription).WithMany(x => x.Payment)
            .HasForeignKey(x => x.idSuscription)
            .WillCascadeOnDelete(false);
        }
    }
}
