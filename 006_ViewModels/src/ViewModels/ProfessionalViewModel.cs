/*
 * Professional profile made of identity, contact, social and schedule strings, plus nested
 * SubRubric, CategoryIVA, Locality, Role and RegPhotos view models, each paired with an integer
 * key.
 */
using System;

namespace ViewModels.ViewModels
{
    public class ProfessionalViewModel : BaseViewModel
    {
        public DateTime Registereddate { get; set; }
        public string Email { get; set; }       
        public string Name { get; set; }       
        public DateTime DayOfBorn { get; set; }
        public int DNI { get; set; }       
        public string WorkHour { get; set; }
        public string Address { get; set; }
        public bool IsAddressPublic { get; set; }
        public string References { get; set; }        
        public string Passowrd { get; set; }
        /// <summary>
        /// Nested objects and their id properties are separate values, and nothing here syncs
        /// idSubRubric with SubRubric.Id or any other pair.
        /// </summary>
        public SubRubricViewModel SubRubric { get; set; }
        public CategoryIVAViewModel CategoryIVA { get; set; }
        public LocalityViewModel Locality { get; set; }
        public string Presentation { get; set; }
        public string Telephone { get; set; }        
        public string Instagram { get; set; }      
        public string Facebook { get; set; }
        public bool SecureLife { get; set; }       
        public string License { get; set; }
        public string Service { get; set; }

        /// <summary>
        /// Holds an image as a Base64 string, whereas RegPhotos holds raw byte arrays.
        /// </summary>
        public string ImageBase64 { get; set; }
        public bool IsActive { get; set; }

        public int idSubRubric { get; set; }
        public int idLocality { get; set; }
        public int idCategoryIVA { get; set; }
        public RoleViewModel Role { get; set; }
        public int idRole { get; set; }
        public RegisterImageViewModel RegPhotos { get; set; }
        public int idRegisterPhoto { get; set; }

        /// <summary>
        /// Integer estadoPago, the same type as EstadoPago on LoginViewModel.
        /// </summary>
        public int estadoPago { get; set; }

        /// <summary>
        /// Spelled NroWhastapp here but NroWhatsapp on ClientViewModel, so code that maps between
        /// them must use each exact name.
        /// </summary>
        public string NroWhastapp { get; set; }

    }
}
