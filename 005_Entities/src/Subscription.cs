/*
 * Subscription plan with a period string and a decimal Price; its Payment set starts empty for
 * recorded payments.
 */
using System.Collections.Generic;

namespace Entities
{
    public class Subscription : BaseEntity
    {
        public string Period { get; set; }
        public decimal Price { get; set; }
        public ICollection<Payment> Payment { get; set; }

        public Subscription() 
        {
            Payment = new HashSet<Payment>();
        }

    }
}
