/*
 * Same shape as RegisterClientImageViewModel; ClientViewModel and ProfessionalViewModel refer to
 * this type as RegPhotos.
 */
namespace ViewModels.ViewModels
{
    public class RegisterImageViewModel : BaseViewModel
    {
        public byte[] PhotoProfile { get; set;}
        public byte[] PhotoDNI { get; set; }

    }
}
