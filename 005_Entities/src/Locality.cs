using System.Collections.Generic;

namespace Entities
{
    /// <summary>
    /// Town belonging to one province through IdProvince.
    /// </summary>
    public class Locality : BaseEntity
    {
        public string Name { get; set; }

        public int IdProvince { get; set; }


        //OneToMany province have many localities (province_id)

        public Province Province { get; set; }

        //ManyToOne a locality have many clients and professionals (propertyName)

        public ICollection<Client> Clients { get; set; }

        public ICollection<Professional> Professionals { get; set; }

        /// <summary>
        /// Not created in the constructor, so it stays null until set or loaded.
        /// </summary>
        public ICollection<Publish> publishes { get; set; }
        public Locality()
        {
            // Only Clients and Professionals start as empty sets.
            Clients = new HashSet<Client>();
            Professionals = new HashSet<Professional>();
        }
    }
}
