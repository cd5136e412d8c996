/*
 * Sends an electronic invoice to a reception web service whose URL is passed in on each call. It
 * builds a Recepcion from the invoice and its XML, then obtains an access token with the company's
 * API credentials. When a token is present, it posts the document and copies the service's
 * request, reply and status into a RespuestasFacturacion.
 */
using Model.Entities;
using System;
using System.Xml.Linq;

namespace Model.Concrete
{
    
    public class UploaderFacturaElectronica
    {
        public RespuestasFacturacion upload(Empresa empresa, FacturaElectronica factura, XDocument xmlFactura, String url)
        {
            // There are three outcomes: a filled response when the document is sent, an empty one
            // when the token is null or empty, and null when any step throws.
            RespuestasFacturacion respuesta = new RespuestasFacturacion();
            try
            {
                // The Recepcion is built before the token is requested, so an invoice missing
                // emisor or receptor data fails without making a token call.
                Recepcion recepcion = createRecepcion(factura, xmlFactura);
                string token = getToken(empresa);
                if(!string.IsNullOrEmpty(token))
                {
                    WebServiceFacturacion webService = new WebServiceFacturacion();
                    webService.URL_RECEPCION = url;
                    webService.SendDocument(token, recepcion);
                    respuesta.JsonEnvio = webService.jsonEnvio;
                    respuesta.JsonRespuesta = webService.jsonRespuesta;
                    respuesta.XmlRespuesta = webService.xmlRespuesta;
                    respuesta.EstadoFactura = webService.estadoFactura;
                    respuesta.EstatusFactura = webService.statusCode;
                }
                
            }catch(Exception ex)
            {
                Console.WriteLine("Error al subir la factura electronica: " + ex);
                respuesta = null;
            }
            return respuesta;
        }

        private string getToken(Empresa empresa)
        {
            try
            {
                TokenHacienda token = new TokenHacienda();
                token.GetTokenHacienda(empresa.ApiUsuario, empresa.ApiClave);
                return token.accessToken;
            }
            catch(Exception ex)
            {
                throw ex;
            }
            
        }

        private Recepcion createRecepcion(FacturaElectronica factura, XDocument xmlFactura)
        {
            Recepcion recepcion = new Recepcion();
            Emisor emisor = createEmisor(factura);
            Receptor receptor = createReceptor(factura);
            recepcion.emisor = emisor;
            recepcion.receptor = receptor;
            recepcion.clave = factura.Clave;
            // The send time is local time with its UTC offset, from the "zzz" specifier.
            recepcion.fecha = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            // The whole XML document text is passed through Codificador.EncodeStrToBase64 before
            // sending.
            recepcion.comprobanteXml = Codificador.EncodeStrToBase64(xmlFactura.ToString());
            return recepcion;
        }

        private Emisor createEmisor(FacturaElectronica factura)
        {

            Emisor emisor = new Emisor();
            emisor.numeroIdentificacion = factura.Emisor.Identificacion.Numero.ToString();
            emisor.TipoIdentificacion = factura.Emisor.Identificacion.Tipo.ToString();
            return emisor;
        }

        private Receptor createReceptor(FacturaElectronica factura)
        {
            Receptor receptor = new Receptor();
            // sinReceptor is set to false on each call, since identification is copied from the
            // invoice's receptor.
            receptor.sinReceptor = false;
            receptor.numeroIdentificacion = factura.Receptor.Identificacion.Numero.ToString();
            receptor.TipoIdentificacion = factura.Receptor.Identificacion?.Tipo?.ToString();
            return receptor;
        }
    }
}
