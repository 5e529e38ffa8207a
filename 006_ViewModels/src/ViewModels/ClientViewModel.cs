/*
 * Client profile held as flat properties, with nested Locality, Role and RegPhotos view models
 * kept alongside their integer keys.
 */
using System;

namespace ViewModels.ViewModels
{
    public class ClientViewModel : BaseViewModel
    {

        public int DNI { get; set; }     
        public string Email { get; set; }
        public LocalityViewModel Locality { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }

        public string Password { get; set; }

        public string Telephone { get; set; }

        public byte[] Photo { get; set; }

        public DateTime DayOfBorn { get; set; }
        public bool State { get; set; }

        /// <summary>
        /// Nothing here keeps idRole, idLocality and idRegisterPhoto in step with the Id of Role,
        /// Locality and RegPhotos, so callers must set each side themselves.
        /// </summary>
        public RoleViewModel Role { get; set; }
        public int idRole { get; set; }
        public int idLocality { get; set; }
        public RegisterImageViewModel RegPhotos { get; set; }
        public int idRegisterPhoto { get; set; }
        public bool IsAddressPublic { get; set; }

        public string NroWhatsapp { get; set; }
    }
}
