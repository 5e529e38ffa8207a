/*
 * Standalone record of an integer Legajo with NombreCompleto, Area and Lan strings.
 */
namespace Entities
{
    public class Usuario : BaseEntity
    {
        public int Legajo { get; set; }

        public string NombreCompleto { get; set; }

        public string Area { get; set; }

        public string Lan { get; set; }
    }
}
