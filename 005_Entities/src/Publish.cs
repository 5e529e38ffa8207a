/*
 * Publication with a creation date, title and description, tied to a Professional, SubRubric and
 * Locality; each link has both an object and an integer key.
 */
using System;

namespace Entities
{
    public class Publish : BaseEntity
    {
        public DateTime DateCreate { get; set; }
        public string Title { get; set; }
        public string Descripcion { get; set; }

        public Professional Professional { get; set; }
        public SubRubric SubRubric { get; set; }
        public Locality Locality { get; set; }

        public int idSubRubric { get; set; }
        public int idLocality { get; set; }
        public int idProfessional { get; set; }
    }
}
