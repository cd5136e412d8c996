/*
 * Issues an electronic invoice or debit note for an invoice and records the outcome. Facturar
 * checks the key and sequence lengths and has BuildXml produce and sign the XML with the company's
 * certificate. It then uploads the XML to the configured billing URL and, in one database context,
 * advances the company's document counter and saves a history row built by createRegistro.
 * Consultar later queries the status web service for a stored Clave and copies the reply onto that
 * row. Facturar and BuildXml catch their failures, return null and keep the exception text in
 * LogErrores.
 */
using Model.Abstract;
using Model.Concrete;
using Model.Entities;
using Model.Tools;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;


namespace Model.Services
{
    public class FacturaElectronicaServices : IFacturaElectronicaServices
    {
        private IEmpresaCRRepository empresaRepository;
        private IConfiguracionRepository configRepository;
        /// <summary>
        /// One status client is created per service and reused by every Consultar call. Its result
        /// properties are read right after each query, so they reflect the latest call.
        /// </summary>
        private WebServiceEstatusFacturacion webServicesEstatus;
        /// <summary>
        /// Holds the text of the last exception caught by Facturar or BuildXml. It is not cleared
        /// on success, so an earlier message can remain after a later success.
        /// </summary>
        public string LogErrores { get;  set; }

        public FacturaElectronicaServices(IEmpresaCRRepository empresaRepository, IConfiguracionRepository configRepository)
        {
            this.empresaRepository = empresaRepository;
            this.configRepository = configRepository;
            webServicesEstatus = new Concrete.WebServiceEstatusFacturacion();
        }

        /// <summary>
        /// Returns false if the status query throws, leaving the row unchanged. getMiEmpresa runs
        /// before the try, so an exception from the repository there propagates instead of
        /// returning false.
        /// </summary>
        public bool Consultar(RegistroHistorial registroHistorial)
        {
            bool process = true;
            Empresa miEmpresa = getMiEmpresa();

            try
            {

                webServicesEstatus.Consultar(miEmpresa, registroHistorial.Clave);
                // The status client exposes its results through properties, so they are copied
                // straight after the query and before any other call on the shared client.
                registroHistorial.EstadoFactura = webServicesEstatus.EstadoFactura;
                registroHistorial.EstatusFactura = webServicesEstatus.EstatusCode;
            }
            catch (Exception e)
            {

                Console.WriteLine(string.Format("Error: {0}", e));
                process = false;
            }


            return process;
        }
        public RegistroHistorial Facturar(FacturaElectronica facturaElectronica, Entities.Invoice invoice, bool isNotaDebito = false)
        {
            RegistroHistorial registroHistorial = null;
            try
            {

                // The Clave must be exactly 50 characters and the NumeroConsecutivo exactly 20.
                // Either mismatch aborts before any XML is built or sent, and the message includes
                // the offending value. A null value throws as well and is caught below.
                if (facturaElectronica.Clave.Length != 50)
                    throw new Exception(string.Format("Revise la configuracion de su empresa. Error al general la clave. Length: {0}", facturaElectronica.Clave));

                if(facturaElectronica.NumeroConsecutivo.Length != 20)
                    throw new Exception(string.Format("Revise la configuracion de su empresa. Error al general la clave. Length: {0}", facturaElectronica.NumeroConsecutivo));

                Empresa miEmpresa = getMiEmpresa();
                Configuracion config = configRepository.getConfiguracion();

                var fileUploader = new UploaderFacturaElectronica();
                // Always signed here. BuildXml returns null on failure rather than throwing; its
                // error is then raised here, before anything is sent.
                var xFactura = BuildXml(facturaElectronica, invoice, true, isNotaDebito) ?? throw new Exception(LogErrores);
                // If upload throws, control jumps to the catch, so no history row is saved and the
                // counter is not advanced.
                var respuestasFacturacion = fileUploader.upload(miEmpresa, facturaElectronica, xFactura, config.UrlFacturacion);

                // The counter increment and the history insert are written by a single
                // SaveChanges, so they are persisted together.
                using (var dbContext = new EFDbContext())
                {

                    registroHistorial = createRegistro(facturaElectronica, invoice,
                                                        respuestasFacturacion,
                                                        xFactura.ToString(), isNotaDebito);

                    var empresa = dbContext.Empresas.FirstOrDefault();
                    // Takes the first company row, as getMiEmpresa does, and advances
                    // NumeroComprobanteActual by one for every successful upload, whether the
                    // document is an invoice or a debit note.
                    empresa.NumeroComprobanteActual++;

                    dbContext.HistorialFactura.Add(registroHistorial);
                    dbContext.SaveChanges();
                }

            }
            catch (Exception e)
            {
                // A failure before createRegistro leaves the result null. A failure after it, such
                // as in SaveChanges, still returns the row that was built but not saved.
                LogErrores = e.ToString();
                Console.WriteLine(string.Format("Error: {0}", e));
            }
            return registroHistorial;
        }

        /// <summary>
        /// Builds a debit/credit note root when isNotaDebito is true, otherwise an invoice root.
        /// Any exception is swallowed, left in LogErrores, and null is returned.
        /// </summary>
        public XDocument BuildXml(FacturaElectronica facturaElectronica, Invoice invoice, Boolean includeSign = false, bool isNotaDebito = false)
        {
            XDocument xDoc = null;
            try
            {
                //Hack si el cliente es un caso especial, entonces
                //por cuenta de ellos, incluir un nodo "Otros" en el xml de la factura.

                XmlFacturaElectronica xmlFactura = new XmlFacturaElectronica();
                XmlNotaDeDebitoCredito xmlNota = new XmlNotaDeDebitoCredito();
                // Both builders are instantiated, but only the one chosen by isNotaDebito produces
                // the root element.
                XElement root = (isNotaDebito)? xmlNota.createXml(facturaElectronica): xmlFactura.createXml(facturaElectronica);

                // The root is wrapped with a UTF-8 declaration marked standalone. Otros is
                // appended before signing, so it falls inside the signed content.
                xDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), root);


                if (includeNodeOtros(facturaElectronica))
                {
                    XmlOtros xmlOtros = new XmlOtros();
                    xmlOtros.appendOtros(xDoc, facturaElectronica.Otros);
                }

                if (includeSign)
                {
                    // signXml returns a new document that replaces xDoc. A certificate or signing
                    // failure is caught below and turns the result into null.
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

        private bool includeNodeOtros(FacturaElectronica facturaElectronica)
        {
            // Case-insensitive substring test against the fixed name below: only the receiver's
            // name is uppercased, so the constant must stay uppercase. A null Receptor or Nombre
            // throws, and BuildXml turns that into a null document.
            bool process =  facturaElectronica.Receptor.Nombre.ToUpper().Contains("AUTO MERCADO S.A");
            return process;
        }

        /// <summary>
        /// Maps the document, the authority's response and the source invoice onto one history row,
        /// which is tagged as a debit note or an invoice.
        /// </summary>
        private RegistroHistorial createRegistro(FacturaElectronica facturaElectronica, Invoice invoice, RespuestasFacturacion respuesta, string xml, bool isNotaDebito)
        {
            RegistroHistorial registro = new RegistroHistorial();

            registro.Clave = facturaElectronica.Clave;

            registro.NumeroConsecutivo = facturaElectronica.NumeroConsecutivo;
            registro.JsonEnvio = respuesta.JsonEnvio;
            registro.JsonRespuesta = respuesta.JsonRespuesta;
            // Falls back to the literal text "null" when no XML response came back, so this field
            // is never assigned a real null here.
            registro.RespuestaXml = respuesta.XmlRespuesta?.OuterXml?.ToString() ?? "null";
            registro.EstadoFactura = respuesta.EstadoFactura;
            registro.EstatusFactura = respuesta.EstatusFactura;
            registro.FacturaXml = xml;
            registro.TxnID = invoice.TxnID;

            // Creation and emission times are both taken from local DateTime.Now, read separately,
            // so they can differ slightly.
            registro.FechaCreacion = DateTime.Now;

            registro.TipoDocumento = isNotaDebito ? RegistroHistorial.TIPO_DOC_NOTADEBITO : RegistroHistorial.TIPO_DOC_FACTURA;
            registro.FechaEmision = DateTime.Now;
            registro.NombreEmpresaEmisor = facturaElectronica.Emisor.Nombre;
            registro.TipoIdentificacion = facturaElectronica.Emisor.Identificacion.Tipo.ToString();
            registro.NombreEmpresaReceptor = facturaElectronica.Receptor.Nombre;
            registro.CedulaJuridica = facturaElectronica.Emisor.Identificacion.Numero.ToString();
            registro.CorreoElectronico = facturaElectronica.Emisor.CorreoElectronico;
            registro.InvoiceQbs = invoice.RefNumber;
            registro.CustomerRef = invoice.CustomerRef;
            // Requires a non-null item list. A null list throws here, after the upload has already
            // happened, and Facturar catches it.
            registro.NumeroItems = invoice.Items.Count;
            registro.Total = invoice.Total;
            registro.Moneda = invoice.Moneda;
            registro.CondicionVenta = facturaElectronica.CondicionVenta;
            registro.MedioPago = facturaElectronica.MedioPago;
            registro.Terminos = invoice.Terminos;


            return registro;
        }

        private XDocument signXml(XDocument xDocument)
        {
            // The certificate path and password are read from the first company row each time a
            // document is signed.
            var electronicDocumentSign = new AlgoritmoFirmaElectronica(xDocument);
            Empresa miEmpresa = getMiEmpresa();
            string rutaCertificado = miEmpresa.RutaCertificado;
            string passCertificado = miEmpresa.PasswordCertificado;
            // firmar returns the signed document, which the caller uses in place of the unsigned
            // one.
            XDocument signedDocument = electronicDocumentSign.firmar(rutaCertificado, passCertificado);

            return signedDocument;
        }

        private Empresa getMiEmpresa()
        {
            // Returns the first company, or null when the store is empty. signXml dereferences the
            // result directly, so an empty store makes signing fail.
            Empresa miEmpresa = empresaRepository.Empresas.FirstOrDefault();
            return miEmpresa;
        }
    }
}
