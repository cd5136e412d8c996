/*
 * Asks a reception service for the state of a document by its clave. It gets a bearer token for
 * the company, sends a GET to URL_RECEPCION + "recepcion/" + clave, and deserializes the JSON body
 * into RespuestaHacienda. The results are left in EstadoFactura and EstatusCode, so callers read
 * them after Consultar returns.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Xml;
using Model.Entities;

namespace Model.Concrete
{
    public class WebServiceEstatusFacturacion
    {
        public string EstadoFactura { get; set; }
        public string EstatusCode { get; set; }
        /// <summary>
        /// The base URL is read from configuration once per instance. It must end with a separator
        /// because "recepcion/" is appended directly.
        /// </summary>
        private string URL_RECEPCION = new SettingsConfiguracionRepository().getConfiguracion().UrlFacturacion;


        public void Consultar(Empresa empresa, string claveConsultar)
        {
            try
            {
                string token = getToken(empresa);
                var client = new HttpClient();
                client.DefaultRequestHeaders.Add("authorization", "Bearer " + token);
                // .Result blocks until the response arrives. A non-success status does not throw
                // here and only shows up in EstatusCode.
                HttpResponseMessage response = client.GetAsync(URL_RECEPCION + "recepcion/" + claveConsultar).Result;
                var responseString = response.Content.ReadAsStringAsync().Result;
                var respuestaHacienda = JsonConvert.DeserializeObject<RespuestaHacienda>(responseString);
                XmlDocument xmlDoc = null;
                // A missing or empty respuesta_xml is not decoded.
                if (respuestaHacienda!=null && !string.IsNullOrEmpty(respuestaHacienda.respuesta_xml))
                {
                    xmlDoc = Codificador.DecodeBase64ToXML(respuestaHacienda.respuesta_xml);
                }
                // If the body deserializes to null, for example an empty body, the fallback
                // message is stored instead of a state.
                EstadoFactura = respuestaHacienda?.ind_estado ?? "Error al consultar la clave.";
                // Stores the enum name of the HTTP status, for example "OK" for 200.
                EstatusCode = response?.StatusCode.ToString() ?? "Codigo no disponible";
            }
            catch (Exception ex)
            {
                // If an exception is thrown before the assignments above, the properties keep
                // whatever values they had before.
                throw ex;
            }
        }
        private string getToken(Empresa empresa)
        {
            try
            {
                TokenHacienda tokenHacienda = new TokenHacienda();
                tokenHacienda.GetTokenHacienda(empresa.ApiUsuario, empresa.ApiClave);
                return tokenHacienda.accessToken;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
