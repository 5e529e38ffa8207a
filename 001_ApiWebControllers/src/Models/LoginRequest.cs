namespace Api_Web.Models
{
    /// <summary>
    /// Credentials a login call validates.
    /// </summary>
    public class LoginRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
