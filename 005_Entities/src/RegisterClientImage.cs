/*
 * Holds profile and DNI photo bytes for clients; its Clients set starts empty, so several clients
 * can point at one image record.
 */
using System.Collections.Generic;

namespace Entities
{
    public class RegisterClientImage : BaseEntity
    {
        public byte[] PhotoProfile { get; set; }
        public byte[] PhotoDNI { get; set; }

        // A register image has many clients

        public ICollection<Client> Clients { get; set; }
        public RegisterClientImage()
        {
            Clients = new HashSet<Client>();
        }
    }
}
