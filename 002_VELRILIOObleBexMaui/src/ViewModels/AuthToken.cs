/*
 * Holds a token response deserialized with Newtonsoft.Json, mapping access_token, token_type,
 * expires_in, userName, .issued and .expires onto properties.
 */
using Newtonsoft.Json;
using System;

namespace VELRILIO.ObleBex.App.ViewModels
{
    public class AuthToken
    {
        [JsonProperty("access_token")]
        public string Token { get; set; }

        [JsonProperty("token_type")]
        public string Type { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("userName")]
        public string UserName { get; set; }

        [JsonProperty(".issued")]
        public DateTime Issued { get; set; }

        [JsonProperty(".expires")]
        public DateTime Expires { get; set; }

    }
}
