/*
 * Contact record whose parties appear as integer ids, with an int EstadoContacto, a client name
 * and a professional email stored as plain values, plus a Professional object.
 */
namespace Entities
{
    public class Contact : BaseEntity
    {
        public Contact() { }
        public int FromIdProfessional { get; set; }
        public int FromIdClient { get; set; }
        public int ToIdProfessional { get; set; }

        public int EstadoContacto { get; set; }
        public string NombreCliente { get; set; }
      

        public string EmailProfessional { get; set; }

public Professional Professional { get; set; }

    }
}
