/*
 * Carries a user's username, password and email as plain properties.
 */
namespace VELRILIO.ObleBex.App.ViewModels
{
    public class UserViewModel
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public string Email { get; set; }
    }
}
