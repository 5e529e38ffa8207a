/*
 * Comment with a message and a decimal Point score, tied to one Professional and one client, each
 * by object and key.
 */
namespace Entities
{
    public class Comentario : BaseEntity
    {
        public Comentario() { }

        public string Message { get; set; }

        public decimal Point { get; set; }

        public int IdProfessional { get; set; }
        public Professional Professional { get; set; }
        public Client client { get; set; }
        public int idClient { get; set; }
    }
}
