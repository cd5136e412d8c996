using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;

namespace Model.Concrete
{
    /// <summary>
    /// Signs in to Hacienda's identity server with the company's API user (OpenID password grant).
    /// The address comes from the UrlToken setting, with the sandbox's as default.
    /// </summary>
    public class TokenHacienda
    {
        private const string URL_TOKEN = "https://idp.comprobanteselectronicos.go.cr/auth/realms/rut-stag/protocol/openid-connect/token";

        public string accessToken { get; set; }

        /// <summary>
        /// A refused sign-in throws.
        /// </summary>
        public void GetTokenHacienda(string usuario, string clave)
        {
            var formulario = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "password" },
                { "client_id", "api-stag" },
                { "username", usuario },
                { "password", clave }
            });
            using (var client = new HttpClient())
            {
                HttpResponseMessage response = client.PostAsync(ConfigurationManager.AppSettings["UrlToken"] ?? URL_TOKEN, formulario).Result;
                response.EnsureSuccessStatusCode();
                accessToken = JObject.Parse(response.Content.ReadAsStringAsync().Result)["access_token"]?.ToString();
            }
        }
    }
}
