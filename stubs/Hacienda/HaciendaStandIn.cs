// Stand-in for Hacienda (Costa Rica's tax authority): its identity server, which gives tokens, its
// reception API, which takes signed documents and answers their state, and the signing certificates
// that it issues to taxpayers. Hacienda can't be reached from here; this is own code, written from
// the Model library's clients (TokenHacienda, WebServiceFacturacion, WebServiceEstatusFacturacion).
// The same program stands in for the SAT's CFDI status service (SatStandIn.cs).
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Text.Json;
using System.Xml;
using System.Xml.Linq;

namespace Hacienda
{
    public class HaciendaStandIn
    {
        private readonly string usuario;
        private readonly string clave;
        private readonly ConcurrentDictionary<string, bool> tokens = new ConcurrentDictionary<string, bool>();
        private readonly ConcurrentDictionary<string, Dictionary<string, string>> respuestas = new ConcurrentDictionary<string, Dictionary<string, string>>();

        public WebApplication App { get; }
        public SatStandIn Sat { get; } = new SatStandIn();

        /// <summary>The address that it listens on, such as http://127.0.0.1:5080/.</summary>
        public string Url { get { return App.Urls.First() + "/"; } }

        /// <summary>
        /// While true, documents that come in stay "procesando" with no reply XML, as Hacienda
        /// answers before it has checked them.
        /// </summary>
        public bool Procesando { get; set; }

        /// <summary>
        /// Starts listening on 127.0.0.1 at the port (0 takes a free one), accepting only this API
        /// user and password.
        /// </summary>
        public HaciendaStandIn(int puerto, string usuario, string clave)
        {
            this.usuario = usuario;
            this.clave = clave;
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls("http://127.0.0.1:" + puerto);
            App = builder.Build();
            App.MapPost("/token", Token);
            App.MapPost("/recepcion", Recepcion);
            App.MapGet("/recepcion/{claveDocumento}", Estado);
            App.MapPost("/ConsultaCFDIService.svc", Sat.Consulta);
            App.StartAsync().Wait();
        }

        /// <summary>
        /// Issues a taxpayer's signing certificate: a PKCS#12 file that the PIN opens.
        /// </summary>
        public static void EmitirCertificado(string ruta, string pin)
        {
            using (RSA rsa = RSA.Create(2048))
            {
                var solicitud = new CertificateRequest("CN=Contribuyente, O=Hacienda stand-in", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                using (X509Certificate2 certificado = solicitud.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(2)))
                {
                    File.WriteAllBytes(ruta, certificado.Export(X509ContentType.Pkcs12, pin));
                }
            }
        }

        /// <summary>OpenID password grant: a fresh token for the one user and password; 401 otherwise.</summary>
        private IResult Token(HttpRequest request)
        {
            IFormCollection form = request.ReadFormAsync().Result;
            if (form["grant_type"] != "password" || form["client_id"].Count == 0 || form["username"] != usuario || form["password"] != clave)
                return Results.Unauthorized();
            string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            tokens[token] = true;
            return Results.Json(new Dictionary<string, object> { { "access_token", token }, { "token_type", "bearer" }, { "expires_in", 300 } });
        }

        private bool autorizado(HttpRequest request)
        {
            string authorization = request.Headers.Authorization.ToString();
            return authorization.StartsWith("Bearer ") && tokens.ContainsKey(authorization.Substring(7));
        }

        /// <summary>
        /// Takes a document: accepted when its Clave is the request's and its signature verifies,
        /// rejected otherwise. The answer is kept by clave.
        /// </summary>
        private IResult Recepcion(HttpRequest request)
        {
            if (!autorizado(request))
                return Results.Unauthorized();
            JsonElement cuerpo = JsonDocument.Parse(new StreamReader(request.Body).ReadToEndAsync().Result).RootElement;
            string claveSolicitud = cuerpo.GetProperty("clave").GetString();
            if (Procesando)
            {
                respuestas[claveSolicitud] = new Dictionary<string, string> { { "clave", claveSolicitud }, { "ind-estado", "procesando" } };
                return Results.StatusCode(StatusCodes.Status202Accepted);
            }
            string motivo = revisar(claveSolicitud, cuerpo.GetProperty("comprobanteXml").GetString());
            string estado = motivo == null ? "aceptado" : "rechazado";
            XElement mensaje = new XElement("MensajeHacienda",
                new XElement("Clave", claveSolicitud),
                new XElement("Estado", estado),
                new XElement("DetalleMensaje", motivo ?? "Comprobante aceptado."));
            respuestas[claveSolicitud] = new Dictionary<string, string>
            {
                { "clave", claveSolicitud },
                { "fecha", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz") },
                { "ind-estado", estado },
                { "respuesta-xml", Convert.ToBase64String(Encoding.UTF8.GetBytes(mensaje.ToString())) }
            };
            return Results.StatusCode(StatusCodes.Status202Accepted);
        }

        /// <summary>The reason to reject the document, or null when it is accepted.</summary>
        private static string revisar(string claveSolicitud, string comprobanteXml)
        {
            XmlDocument documento = new XmlDocument();
            try
            {
                documento.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(comprobanteXml)));
            }
            catch (Exception)
            {
                return "El comprobante no es un XML en Base64.";
            }
            string clave = documento.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Clave")?.InnerText;
            if (clave != claveSolicitud)
                return "La clave del comprobante no es la de la solicitud.";
            XmlElement firma = documento.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).OfType<XmlElement>().FirstOrDefault();
            if (firma == null)
                return "El comprobante no está firmado.";
            SignedXml signedXml = new SignedXml(documento);
            signedXml.LoadXml(firma);
            return signedXml.CheckSignature() ? null : "La firma del comprobante no es válida.";
        }

        /// <summary>The kept answer about a document; 404 with an empty body when it never came.</summary>
        private IResult Estado(HttpRequest request, string claveDocumento)
        {
            if (!autorizado(request))
                return Results.Unauthorized();
            return respuestas.TryGetValue(claveDocumento, out var respuesta) ? Results.Json(respuesta) : Results.NotFound();
        }
    }
}
