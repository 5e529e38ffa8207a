/*
 * Holds a star count and review text, referring to others only through the integer ids IdUsuario
 * and IdProfesional.
 */
namespace Entities
{
    public class Calification : BaseEntity
    {
        public Calification() { }

        public int CantStars { get; set; }

        public string Review { get; set; }

        public int IdUsuario { get; set; }

        public int IdProfesional { get; set; }


    }
}
