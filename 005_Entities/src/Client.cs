/*
 * Client account with identity and contact data, a Password string, photo bytes, birth date, a
 * State flag and an address-visibility flag. Locality, Role and RegPhotos each sit beside their
 * own integer key, and nothing here keeps the object and the key in step.
 */
using System;
using System.Collections.Generic;

namespace Entities
{
    public class Client : BaseEntity
    {
        public int DNI { get; set; }
        public string Email { get; set; }
        public Locality Locality { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Password { get; set; }
        public string Telephone { get; set; }
        public byte[] Photo { get; set; }
        public DateTime DayOfBorn { get; set; }
        public bool State { get; set; }
        public int IdLocality { get; set; }
        public Role Role { get; set; }
        public int idRole { get; set; }
        public ICollection<Comentario> Comentarios { get; set; }
        /// <summary>
        /// Comentarios starts as an empty set, so comments can be added without a null check.
        /// </summary>
        public Client()
        {
            Comentarios = new HashSet<Comentario>();
        }
        public RegisterClientImage RegPhotos { get; set; }

        public bool IsAddressPublic { get; set; }
        public int idRegisterPhoto { get; set; }
        public string NroWhatsapp { get; set; }
    }
}
