/*
 * Named province whose Localities set is created empty in the constructor, ready for localities to
 * be added.
 */
using System.Collections.Generic;

namespace Entities
{
    public class Province : BaseEntity
    {
        public string Name { get; set; }

        // A province has many localities

        public Province() 
        {
            Localities = new HashSet<Locality>();
        }

        public ICollection<Locality> Localities { get; set; }
    }
}
