/*
 * Two raw byte arrays, PhotoProfile and PhotoDNI, plus the inherited Id.
 */
namespace ViewModels.ViewModels
{
    public class RegisterClientImageViewModel : BaseViewModel
    {
        public byte[] PhotoProfile { get; set; }
        public byte[] PhotoDNI { get; set; }
    }
}
