using Model.Entities;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;
using System.Xml;

namespace Model.Concrete
{
    /// <summary>
    /// Sends one document to the reception API, then asks for its state; the results are left in
    /// the public fields.
    /// </summary>
    public class WebServiceFacturacion
    {
        public string URL_RECEPCION;
        public string jsonEnvio;
        public string jsonRespuesta;
        public XmlDocument xmlRespuesta;
        public string estadoFactura;
        public string statusCode;

        /// <summary>
        /// statusCode is the name of the send's HTTP status, such as "Accepted"; estadoFactura and
        /// xmlRespuesta come from the answer about the document's key.
        /// </summary>
        public void SendDocument(string token, Recepcion recepcion)
        {
            jsonEnvio = JsonConvert.SerializeObject(recepcion);
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("authorization", "Bearer " + token);
                HttpResponseMessage envio = client.PostAsync(URL_RECEPCION + "recepcion", new StringContent(jsonEnvio, Encoding.UTF8, "application/json")).Result;
                statusCode = envio.StatusCode.ToString();

                HttpResponseMessage response = client.GetAsync(URL_RECEPCION + "recepcion/" + recepcion.clave).Result;
                jsonRespuesta = response.Content.ReadAsStringAsync().Result;
                RespuestaHacienda respuesta = JsonConvert.DeserializeObject<RespuestaHacienda>(jsonRespuesta);
                estadoFactura = respuesta?.ind_estado;
                if (!string.IsNullOrEmpty(respuesta?.respuesta_xml))
                    xmlRespuesta = Codificador.DecodeBase64ToXML(respuesta.respuesta_xml);
            }
        }
    }
}
