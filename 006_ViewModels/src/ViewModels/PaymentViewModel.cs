/*
 * Payment with a Date and a Price that refers to a subscription and to a professional, each both
 * as a nested view model and as an integer key.
 */
using System;

namespace ViewModels.ViewModels
{
    public class PaymentViewModel : BaseViewModel
    {
        public DateTime Date { get; set; }
        public int idSuscription { get; set; }
        public SuscriptionViewModel Subscription { get; set; }
        public decimal Price { get; set; }
        public ProfessionalViewModel Professional { get; set; }

        public int idProfessional { get; set; }
    }
}
