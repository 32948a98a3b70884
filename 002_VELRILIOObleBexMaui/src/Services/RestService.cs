/*
 * Wraps one HttpClient per instance for JSON calls to the API, whose base address is built from
 * Settings.UrlBase plus "api/" when the instance is created. Every request method except Login
 * first calls AttachAuthToken, which turns the token JSON saved in Settings.AuthToken into a
 * Bearer header; Login is the call that saves that JSON. Exceptions inside the try blocks are
 * swallowed, so callers receive default or null, or for GetUrl possibly the HTTP reason phrase,
 * and they test for those values. Callers in this code create one instance per operation inside a
 * using block, which disposes the client.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Web;

using Newtonsoft.Json;
using VELRILIO.ObleBex.App.Models;

namespace VELRILIO.ObleBex.App.Services
{
    public class RestService : IDisposable
    {
        /// <summary>
        /// Read once per instance, so a later change to Settings.UrlBase affects only instances
        /// created afterwards.
        /// </summary>
        private string _BaseUri = Settings.UrlBase + "api/";

        private HttpClient client;

        public RestService()
        {
            client = new HttpClient();
            // Caps a buffered response body at 9999999 bytes; a larger body makes the read fail,
            // which the request methods turn into null or default.
            client.MaxResponseContentBufferSize = 9999999;
        }

        public HttpClientHandler GetInsecureHandler()
        {
            // The callback accepts a certificate only when SslPolicyErrors is None.
            var handler = new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback =
                (message, cert, chain, errors) =>
                {
                    return errors == System.Net.Security.SslPolicyErrors.None;
                }
            };
            return handler;
        }

        #region Common Method

        /// <summary>
        /// Returns the deserialized reply on a success status, or default for an error status or
        /// any exception. Serialization runs before the try, so a failure there reaches the caller.
        /// </summary>
        public async Task<TApiModel> Post<TPostModel, TApiModel>(TPostModel postModel, string apiName)
            where TPostModel : class, new()
        {
            var requestUri = _BaseUri + apiName;
            var content = new StringContent(JsonConvert.SerializeObject(postModel), Encoding.UTF8, "application/json");

            try
            {
                AttachAuthToken();
                var response = await client.PostAsync(requestUri, content);
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<TApiModel>(await response.Content.ReadAsStringAsync());
                }
            }
            catch
            {
            }

            return default;
        }

        /// <summary>
        /// GetByteArrayAsync throws on an error status, so both that and network failures come back
        /// as null.
        /// </summary>
        public async Task<byte[]> Get(string apiName, string paramValue)
        {
            var requestUri = _BaseUri + apiName + "/" + paramValue;

            try
            {
                AttachAuthToken();
                return await client.GetByteArrayAsync(requestUri);
            }
            catch
            {
                return null;
            }
        }

        public async Task<TApiModel> Get<TApiModel>(string apiName)
        {
            var requestUri = _BaseUri + apiName;

            try
            {
                AttachAuthToken();
                var response = await client.GetAsync(requestUri);
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<TApiModel>(await response.Content.ReadAsStringAsync());
                }
            }
            catch
            {
            }

            return default;
        }

        /// <summary>
        /// The parameter is appended as a path segment through ToString, which runs outside the
        /// try, so it must not be null.
        /// </summary>
        public async Task<TApiModel> Get<TApiModel, TParam>(string apiName, TParam parameter)
        {
            var requestUri = _BaseUri + apiName + "/" + parameter.ToString();

            try
            {
                AttachAuthToken();
                var response = await client.GetAsync(requestUri);
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<TApiModel>(await response.Content.ReadAsStringAsync());
                }
            }
            catch
            {
            }

            return default;
        }

        /// <summary>
        /// Posts the credentials form-encoded to the Token endpoint, without the api/ prefix, and
        /// returns the parsed token, or null on failure.
        /// </summary>
        public async Task<AuthToken> Login(LoginDataModel model)
        {
            var requestUri = $"{Settings.UrlBase}Token";

            try
            {
                List<KeyValuePair<string, string>> Data = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("username", model.username),
                    new KeyValuePair<string, string>("password", model.password),
                    new KeyValuePair<string, string>("grant_type", model.grant_type)
                };

                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, requestUri);
                request.Content = new FormUrlEncodedContent(Data);

                var response = await client.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    var convert = JsonConvert.DeserializeObject<AuthToken>(result);

                    // The raw JSON is stored, not the parsed object, so every reader deserializes
                    // it again.
                    Settings.AuthToken = result;

                    return convert;
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Sets the header on this instance's client only; with no stored token the request goes
        /// out without authorization.
        /// </summary>
        private void AttachAuthToken()
        {
            var authToken = Settings.AuthToken;

            if (!string.IsNullOrEmpty(authToken))
            {
                var token = JsonConvert.DeserializeObject<AuthToken>(authToken);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.Token);
            }
        }

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// The value is sent as an id query parameter, and a success reply must be a JSON string.
        /// </summary>
        public async Task<string> GetUrl(string apiName, string paramValue)
        {
            var requestUri = _BaseUri + apiName + "?id=" + paramValue;

            try
            {
                AttachAuthToken();
                var response = await client.GetAsync(requestUri);
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<string>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    // An error status returns its reason phrase, which callers cannot tell apart
                    // from a successful value by type alone.
                    return response.ReasonPhrase;
                }
            }
            catch
            {
            }

            return null;
        }

        #endregion

    }
}
