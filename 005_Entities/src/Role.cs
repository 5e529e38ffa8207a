/*
 * Named role collecting the clients and professionals that reference it; both sets are created
 * empty in the constructor, so neither starts out null.
 */
using System.Collections.Generic;

namespace Entities
{
    public class Role :BaseEntity
    {
        public string Name { get; set; }

        //A role have many client and professionals

        public ICollection<Client> Clients { get; set; }

        public ICollection<Professional> Professionals { get; set; }

        public Role() 
        {
            Clients = new HashSet<Client>();
            Professionals = new HashSet<Professional>();
        }

       
    }
}
