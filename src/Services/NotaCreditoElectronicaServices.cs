/*
 * Issues an electronic credit note for a credit memo and records the outcome, along the same path
 * as the invoice service. Facturar checks the key lengths and has BuildXml create and sign the
 * XML. It then uploads the XML to the configured billing URL and, in one database context,
 * advances the company's credit-memo counter and saves a history row from createRegistro.
 * Consultar queries the status web service for a stored Clave and writes the reply onto that row.
 * Consultar lets errors propagate, while Facturar and BuildXml catch theirs, return null and keep
 * the message in LogErrores.
 */
using Model.Abstract;
using Model.Concrete;
using Model.Entities;
using Model.Tools;
using System;
using System.Linq;
using System.Xml.Linq;


namespace Model.Services
{
    public class NotaCreditoElectronicaServices : INotaCreditoElectronicaServices
    {
        private IEmpresaCRRepository empresaRepository;
        private IConfiguracionRepository configRepository;
        /// <summary>
        /// A single status client is reused by every Consultar call, and its result properties
        /// reflect the latest query.
        /// </summary>
        private WebServiceEstatusFacturacion webServicesEstatus;
        /// <summary>
        /// Keeps the text of the last exception caught by Facturar or BuildXml. A later success
        /// does not clear it.
        /// </summary>
        public string LogErrores { get; set; }
        public NotaCreditoElectronicaServices(IEmpresaCRRepository empresaRepository, IConfiguracionRepository configRepository)
        {
            this.empresaRepository = empresaRepository;
            this.configRepository = configRepository;
            webServicesEstatus = new Concrete.WebServiceEstatusFacturacion();
        }

        /// <summary>
        /// Nothing is caught here: an exception from the repository or the status call reaches the
        /// caller. The row is updated only when the query returns normally.
        /// </summary>
        public void Consultar(RegistroHistorial registroHistorial)
        {
             Empresa miEmpresa = getMiEmpresa();

             webServicesEstatus.Consultar(miEmpresa, registroHistorial.Clave);
             // Results are read from the shared client's properties straight after the query,
             // before another call can overwrite them.
             registroHistorial.EstadoFactura = webServicesEstatus.EstadoFactura;
             registroHistorial.EstatusFactura = webServicesEstatus.EstatusCode;
        }

        public RegistroHistorial Facturar(NotaCreditoElectronica notaCreditoElectronica, CreditMemo creditMemo)
        {
            RegistroHistorial registroHistorial = null;
            try
            {
                // The Clave must be 50 characters and the NumeroConsecutivo 20. A mismatch aborts
                // before building or sending, and a null value also throws and is caught below.
                if (notaCreditoElectronica.Clave.Length != 50)
                    throw new Exception(string.Format("Revise la configuracion de su empresa. Error al general la clave. Length: {0}", notaCreditoElectronica.Clave));

                if (notaCreditoElectronica.NumeroConsecutivo.Length != 20)
                    throw new Exception(string.Format("Revise la configuracion de su empresa. Error al general la clave. Length: {0}", notaCreditoElectronica.NumeroConsecutivo));

                Empresa miEmpresa = getMiEmpresa();
                Configuracion config = configRepository.getConfiguracion();

                var fileUploader = new UploaderNotaCreditoElectronica();
                // Always signed. A build failure yields null, and its error is raised here.
                var xFactura = BuildXml(notaCreditoElectronica, creditMemo, true) ?? throw new Exception(LogErrores);

                // An upload exception skips the database block, so no row is stored and the
                // counter stays unchanged.
                var respuestasFacturacion = fileUploader.upload(miEmpresa, notaCreditoElectronica, xFactura, config.UrlFacturacion);

                // The counter increment and the history insert share one SaveChanges, so they are
                // written together.
                using (var dbContext = new EFDbContext())
                {

                    registroHistorial = createRegistro(notaCreditoElectronica, creditMemo,
                                                        respuestasFacturacion,
                                                        xFactura.ToString());

                    var empresa = dbContext.Empresas.FirstOrDefault();
                    // Advances NumeroComprobanteActualCreditMemo, which is a separate counter from
                    // the one the invoice service increments.
                    empresa.NumeroComprobanteActualCreditMemo++;

                    dbContext.HistorialFactura.Add(registroHistorial);
                    dbContext.SaveChanges();
                }

            }
            catch (Exception e)
            {
                // If the error happened after createRegistro, the unsaved row is still returned.
                // Earlier errors return null.
                LogErrores = e.ToString();
                Console.WriteLine(string.Format("Error: {0}", e));
            }

            return registroHistorial;
        }

        /// <summary>
        /// No "Otros" node is ever added for credit notes. Exceptions are swallowed, left in
        /// LogErrores, and null is returned.
        /// </summary>
        public XDocument BuildXml(NotaCreditoElectronica notaCreditoElectronica, CreditMemo creditMemo, Boolean includeSign = false)
        {
            XDocument xDoc = null;
            try
            {
              
                XmlNotaCreditoElectronica xmlNota = new XmlNotaCreditoElectronica();
                XElement root = xmlNota.createXml(notaCreditoElectronica);

                // The root is wrapped with a UTF-8 declaration marked standalone. Nothing else is
                // appended before optional signing.
                xDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), root);


               
                if (includeSign)
                {
                    // The signed document replaces xDoc. A signing failure is caught below and
                    // yields null.
                    xDoc = signXml(xDoc);
                }
            }
            catch (Exception e)
            {
                xDoc = null;
                LogErrores = e.ToString();
                System.Console.WriteLine(string.Format("Error: {0}", e));
            }


            return xDoc;
        }

        

        private RegistroHistorial createRegistro(NotaCreditoElectronica notaCreditoElectronica, CreditMemo creditMemo, RespuestasFacturacion respuesta, string xml)
        {
            RegistroHistorial registro = new RegistroHistorial();

            registro.Clave = notaCreditoElectronica.Clave;

            registro.NumeroConsecutivo = notaCreditoElectronica.NumeroConsecutivo;
            registro.JsonEnvio = respuesta.JsonEnvio;
            registro.JsonRespuesta = respuesta.JsonRespuesta;
            // Stores the literal text "null" when the response carried no XML.
            registro.RespuestaXml = respuesta.XmlRespuesta?.OuterXml?.ToString() ?? "null";
            registro.EstadoFactura = respuesta.EstadoFactura;
            registro.EstatusFactura = respuesta.EstatusFactura;
            registro.FacturaXml = xml;
            registro.TxnID = creditMemo.TxnID;

            registro.FechaCreacion = DateTime.Now;

            // Always tagged as a credit note, unlike the invoice service, which chooses between
            // invoice and debit note.
            registro.TipoDocumento = RegistroHistorial.TIPO_DOC_NOTACREDITO;
            registro.FechaEmision = DateTime.Now;
            registro.NombreEmpresaEmisor = notaCreditoElectronica.Emisor.Nombre;
            registro.TipoIdentificacion = notaCreditoElectronica.Emisor.Identificacion.Tipo.ToString();
            registro.NombreEmpresaReceptor = notaCreditoElectronica.Receptor.Nombre;
            registro.CedulaJuridica = notaCreditoElectronica.Emisor.Identificacion.Numero.ToString();
            registro.CorreoElectronico = notaCreditoElectronica.Emisor.CorreoElectronico;
            registro.InvoiceQbs = creditMemo.RefNumber;
            registro.CustomerRef = creditMemo.CustomerRef;
            // Requires a non-null item list. Otherwise this throws after the upload, and Facturar
            // catches it.
            registro.NumeroItems = creditMemo.Items.Count;
            registro.Total = creditMemo.Total;
            registro.Moneda = creditMemo.Moneda;
            registro.CondicionVenta = notaCreditoElectronica.CondicionVenta;
            // Credit notes record an empty MedioPago rather than reading one from the document.
            registro.MedioPago = "";
            registro.Terminos = creditMemo.Terminos;


            return registro;
        }

        private XDocument signXml(XDocument xDocument)
        {
            // The certificate path and password are read from the first company row at each
            // signing.
            var electronicDocumentSign = new AlgoritmoFirmaElectronica(xDocument);
            Empresa miEmpresa = getMiEmpresa();
            string rutaCertificado = miEmpresa.RutaCertificado;
            string passCertificado = miEmpresa.PasswordCertificado;
            XDocument signedDocument = electronicDocumentSign.firmar(rutaCertificado, passCertificado);

            return signedDocument;
        }

        private Empresa getMiEmpresa()
        {
            // Returns the first company or null. signXml dereferences it, so an empty store makes
            // signing fail.
            Empresa miEmpresa = empresaRepository.Empresas.FirstOrDefault();
            return miEmpresa;
        }
    }
}
