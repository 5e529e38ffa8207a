/*
 * Dated payment of a decimal Price, linked to a Subscription and a Professional, each held by both
 * object and integer key.
 */
using System;

namespace Entities
{
    public class Payment : BaseEntity
    {
        public DateTime Date { get; set; }

        public int idSuscription { get; set; }
        public Subscription Subscription { get; set; }
        public decimal Price { get; set; }
        public Professional Professional { get; set; }

        public int idProfessional { get; set; }


    }
}
