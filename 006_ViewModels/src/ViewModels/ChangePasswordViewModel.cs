/*
 * Holds an Email and newPassword pair, and has no Id because it does not derive from
 * BaseViewModel.
 */
namespace ViewModels.ViewModels
{
    public class ChangePasswordViewModel
    {
        public string Email { get; set; }
        public string newPassword { get; set; }
    }
}
