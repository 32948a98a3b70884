/*
 * Carries the grant type, username and password for a token login request.
 */
namespace VELRILIO.ObleBex.App.ViewModels
{
    public class LoginDataModel
    {
        public string grant_type { get; set; }
        public string username { get; set; }
        public string password { get; set; }
    }
}
