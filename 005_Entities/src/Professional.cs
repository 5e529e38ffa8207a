/*
 * Professional profile holding personal and contact data, working hours, social links, license and
 * service text, and flags such as IsAddressPublic, SecureLife and IsActive. SubRubric,
 * CategoryIVA, Locality, Role and RegPhotos each have a matching integer key property, and setting
 * one does not update the other. Comments, payments, publications and contacts hang off the
 * profile as collections.
 */
using System;
using System.Collections.Generic;

namespace Entities
{ 
public class Professional : BaseEntity{
          
        /// <summary>
        /// Comentarios, Payments and contacts start as empty sets, so additions need no null check;
        /// Publishes is not created here.
        /// </summary>
        public Professional()
        {
            Comentarios = new HashSet<Comentario>();
            Payments = new HashSet<Payment>();
            contacts = new HashSet<Contact>();
        }
        public DateTime Registereddate { get; set; }
        public string Email { get; set; }

        public string Name { get; set; }

        public DateTime DayOfBorn { get; set; }

        public int DNI { get; set; }

        public string Address { get; set; }

        public bool IsAddressPublic { get; set; }

        public string WorkHour { get; set; }

        public string NroWhatsapp { get; set; }

        public string References { get; set; }

        public string Passowrd { get; set; }

        public SubRubric SubRubric { get; set; }
        public int idSubRubric { get; set; }

        public CategoryIVA CategoryIVA { get; set; }
        public int idCategoryIVA { get; set; }

        public Locality Locality { get; set; }

        public int idLocality { get; set; }

        public string Presentation { get; set; }

        public string Telephone { get; set; }

        public string Instagram { get; set; }

        public string Facebook { get; set; }

        public bool SecureLife { get; set; }

        public string License { get; set; }

        public string Service { get; set; }

        public bool IsActive { get; set; }

        public Role Role { get; set; }

        public int idRole { get; set; }

        /// <summary>
        /// The image record is paired with idRegisterPhoto; the two are set independently.
        /// </summary>
        public RegisterImage RegPhotos { get; set; }

        public int idRegisterPhoto { get; set; }

        /// <summary>
        /// Integer status kept apart from the Payments collection; this class does not derive it
        /// from those payments.
        /// </summary>
        public int estadoPago { get; set; }

        public ICollection<Comentario> Comentarios { get; set; }

        public ICollection<Payment> Payments { get; set; }

        public ICollection<Publish> Publishes { get; set; }

        public ICollection<Contact> contacts { get; set; }
















    }
}
