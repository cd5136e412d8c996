/*
 * A data holder with no behaviour: settable properties for one history row and three fixed
 * document-type codes. Nothing here checks or links the values, so callers must keep the type
 * code, dates, totals and stored payloads consistent with each other.
 */
using System;

namespace Model.Entities
{
    /// <summary>
    /// One submitted document, with what Hacienda answered.
    /// </summary>
    public class RegistroHistorial
    {
        /// <summary>
        /// TipoDocumento is a free string, so nothing limits it to these three codes; a caller that
        /// compares against them must pass the same exact two letters.
        /// </summary>
        public const string TIPO_DOC_FACTURA = "FE";
        public const string TIPO_DOC_NOTACREDITO = "NC";
        public const string TIPO_DOC_NOTADEBITO = "ND";

        public int Id { get; set; }
        public string TipoDocumento { get; set; }
        public string Clave { get; set; }
        public string NumeroConsecutivo { get; set; }
        public DateTime FechaCreacion { get; set; }
        public DateTime FechaEmision { get; set; }
        public string NombreEmpresaEmisor { get; set; }
        public string TipoIdentificacion { get; set; }
        public string CedulaJuridica { get; set; }
        public string CorreoElectronico { get; set; }
        public string NombreEmpresaReceptor { get; set; }
        public string TxnID { get; set; }
        public string InvoiceQbs { get; set; }
        public string CustomerRef { get; set; }
        public int NumeroItems { get; set; }
        public decimal Total { get; set; }
        public string Moneda { get; set; }
        public string CondicionVenta { get; set; }
        public string MedioPago { get; set; }
        public string Terminos { get; set; }
        public string FacturaXml { get; set; }
        public string JsonEnvio { get; set; }
        public string JsonRespuesta { get; set; }
        /// <summary>
        /// This is kept as text, unlike RespuestasFacturacion.XmlRespuesta, which is an
        /// XmlDocument, so an answer must be turned into a string before it is stored here.
        /// </summary>
        public string RespuestaXml { get; set; }
        public string EstadoFactura { get; set; }
        public string EstatusFactura { get; set; }
    }
}
