/*
 * Sends a credit note to a reception web service and reports the outcome. It builds a Recepcion
 * from the note and its XML, gets an access token for the company, and sends only if a token comes
 * back. After a send, it copies WebServiceFacturacion's sent JSON, response JSON, response XML,
 * state and status code into a RespuestasFacturacion. Any exception along the way is written to
 * the console and the caller receives null.
 */
using Model.Entities;
using System.Xml.Linq;
using System;
using System.Net.Http;
using Newtonsoft.Json;

namespace Model.Concrete
{
    public class UploaderNotaCreditoElectronica
    {
        /// <summary>
        /// url becomes the service's URL_RECEPCION and is set before SendDocument, so each upload
        /// can target a different endpoint.
        /// </summary>
        public RespuestasFacturacion upload(Empresa empresa, NotaCreditoElectronica notaCredito, XDocument xmlFactura, string url)
        {
            RespuestasFacturacion respuesta = new RespuestasFacturacion();
            try
            {
                Recepcion recepcion = createRecepcion(notaCredito, xmlFactura);
                string token = getToken(empresa);
                // With a null or empty token nothing is sent, and the new RespuestasFacturacion is
                // returned with its fields unset rather than null.
                if (!string.IsNullOrEmpty(token))
                {
                    WebServiceFacturacion serviceFacturacion = new WebServiceFacturacion();
                    serviceFacturacion.URL_RECEPCION = url;
                    serviceFacturacion.SendDocument(token, recepcion);

                    respuesta.JsonEnvio = serviceFacturacion.jsonEnvio;
                    respuesta.JsonRespuesta = serviceFacturacion.jsonRespuesta;
                    respuesta.XmlRespuesta = serviceFacturacion.xmlRespuesta;
                    respuesta.EstadoFactura = serviceFacturacion.estadoFactura;
                    respuesta.EstatusFactura = serviceFacturacion.statusCode;
               }
            }
            catch (Exception ex)
            {

                Console.WriteLine("Error al subir la factura electronica: " + ex);
                // Null marks a failure, as distinct from the empty object returned when no token
                // was obtained.
                respuesta = null;
            }
            return respuesta;
        }

        private string getToken(Empresa empresa)
        {
            // Exceptions from token retrieval are rethrown, so inside upload they reach its catch
            // and produce null.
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
        private Recepcion createRecepcion(NotaCreditoElectronica notaCredito, XDocument xmlFactura)
        {
            Recepcion recepcion = new Recepcion();

            Emisor emisor = createEmisor(notaCredito);
            Receptor receptor = createReceptor(notaCredito);


            recepcion.emisor = emisor;
            recepcion.receptor = receptor;
            recepcion.clave = notaCredito.Clave;
            // The timestamp comes from the machine's local clock and carries its UTC offset, for
            // example "-06:00" from zzz.
            recepcion.fecha = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            // The text encoded is what XDocument.ToString produces, not the bytes of any file the
            // XML was loaded from.
            recepcion.comprobanteXml = Codificador.EncodeStrToBase64(xmlFactura.ToString());
            return recepcion;
        }
        private Emisor createEmisor(NotaCreditoElectronica notaCredito)
        {
            Emisor emisor = new Emisor();
            emisor.numeroIdentificacion = notaCredito.Emisor.Identificacion.Numero.ToString();
            emisor.TipoIdentificacion = notaCredito.Emisor.Identificacion.Tipo.ToString();
            return emisor;
        }
        private Receptor createReceptor(NotaCreditoElectronica notaCredito)
        {
            Receptor receptor = new Receptor();
            // The receptor is always flagged sinReceptor, and none of the note's receptor data is
            // copied.
            receptor.sinReceptor = true;
            return receptor;
        }
    }
}
