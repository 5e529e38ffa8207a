/*
 * Login response data: Token and Msg, the user's Name and Email, the rol, the Login flag and an
 * integer EstadoPago.
 */
namespace ViewModels.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        public string Token { get; set; }
        public string Msg { get; set; }

        public string Name { get; set; }
        public string Email { get; set; }

        public bool Login { get; set; }

        public RoleViewModel rol { get; set; }

        public int EstadoPago { get; set; }

    }
}
