/*
 * Same shape as the client image record but for professionals: profile and DNI photo bytes plus a
 * Professionals set that starts empty.
 */
using System.Collections.Generic;

namespace Entities
{
    public class RegisterImage : BaseEntity
    {
        public byte[] PhotoProfile { get; set; }
        public byte[] PhotoDNI { get; set; }

        // A reg professional have profesiionals

        public ICollection<Professional> Professionals { get; set; }
        public RegisterImage()
        {
            Professionals = new HashSet<Professional>();
        }
    }
}
