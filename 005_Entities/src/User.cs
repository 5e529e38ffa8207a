/*
 * User with first, last and user names and a password; Roles is a List created empty, so roles can
 * be added at once.
 */
using System.Collections.Generic;

namespace Entities
{
    public class User : BaseEntity
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }
        public string UserName { get; set; }

        public string Password { get; set; }

        //Many Users Have Many Roles
        public ICollection<Role> Roles { get; set; }

        public User() 
        {
            Roles = new List<Role>();
        }
    }
}
