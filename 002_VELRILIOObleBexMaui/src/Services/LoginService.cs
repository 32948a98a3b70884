/*
 * Signs the user in and loads the user's event data through short-lived RestService instances.
 * Authenticate with form data first gets a token, which RestService.Login saves in
 * Settings.AuthToken, and then calls GetModel with refresh set. GetModel needs that saved,
 * unexpired token to fetch, and it caches the result in Settings.Model with a timestamp. Failure
 * shows as null from GetModel, or as the Error flag left true on the returned login.
 */
using System;
using System.Threading.Tasks;
using VELRILIO.ObleBex.App.Models;
using VELRILIO.ObleBex.Models;

namespace VELRILIO.ObleBex.App.Services
{
    public class LoginService
    {
        /// <summary>
        /// Posts the model to the Login endpoint and returns the reply as is, or null when the call
        /// fails.
        /// </summary>
        public async Task<LoginModel> Authenticate(LoginModel login)
        {
            using var service = new RestService();

            var result = await service
                .Post<LoginModel, LoginModel>
                (
                    login,
                    "Login"
                );

            return result;
        }

        public async Task<LoginModel> Authenticate(LoginDataModel model)
        {
            LoginModel login = new LoginModel();
            // The result starts as an error and changes only if the event data loads, because the
            // server's model then replaces it.
            login.Error = true;

            // This changes the caller's model object, not a copy, before it is sent.
            model.grant_type = "password";

            using var service = new RestService();
            var result = await service.Login(model);

            if (result != null)
            {
                login.UserName = result.UserName;

                // For a QR-code login the password value is kept as the signature and carried onto
                // the loaded model.
                if (model.username == Constants.UsernameQRCode)
                {
                    login.Signature = model.password;
                }

                // Refresh is forced so a cached model from an earlier user is not reused after a
                // new token is stored.
                var data = await GetModel(true);
                if (data != null)
                {
                    data.UserName = login.UserName;
                    data.Signature = login.Signature;
                    login = data;
                }

                // If the event data did not load, this is the new object, still carrying Error
                // true and the username.
                return login;
            }

            return login;
        }

        /// <summary>
        /// Returns the cached model when refresh is false and it is under 5 days old. For example,
        /// a model stored 3 days ago comes back without a call, while one stored 6 days ago is
        /// fetched again.
        /// </summary>
        public async Task<LoginModel> GetModel(bool refresh)
        {
            var authToken = Settings.AuthToken;

            if (Settings.Model != null && Settings.ModelDate != DateTime.MinValue && !refresh)
            {
                var diff = DateTime.UtcNow - Settings.ModelDate;
                if (diff.TotalDays < 5)
                {
                    return Settings.Model;
                }
            }
            // A fetch requires a stored token whose Expires lies after now; otherwise the result
            // is null even when an older cached model exists.
            if (!string.IsNullOrEmpty(authToken))
            {
                var token = Newtonsoft.Json.JsonConvert
                    .DeserializeObject<AuthToken>(authToken);

                if (token != null && token.Expires > DateTime.UtcNow)
                {
                    using (var service = new RestService())
                    {
                        var result = await service.Get<LoginModel>($"Event");

                        if (result != null)
                        {
                            Settings.Model = result;
                            // The timestamp is UTC to match the UtcNow age check above.
                            Settings.ModelDate = DateTime.UtcNow;

                            return result;
                        }
                    }
                }
            }

            // A failed or skipped fetch returns null, not the stale cached model.
            return null;
        }
    }
}
