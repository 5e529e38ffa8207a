/*
 * Contact record with FromIdProfessional, FromIdClient and ToIdProfessional keys, an integer
 * EstadoContacto, two display strings and a nested professional.
 */
namespace ViewModels.ViewModels
{
    public class ContactViewModel : BaseViewModel
    {
        public int FromIdProfessional { get; set; }

        public int FromIdClient { get; set; }

        public int ToIdProfessional { get; set; }

        public int EstadoContacto { get; set; }

        public string NombreCliente { get; set; }

        public string EmailProfessional { get; set; }

        public ProfessionalViewModel professional { get; set;}
    }
}
