/*
 * Plain properties that XmlSerializer turns into the invoice's elements in declaration order, so
 * reordering properties reorders the XML. Null reference properties are left out, while decimal
 * and int properties are always written, zero included. The nested classes describe the parties,
 * their location and phone, the detail lines with their tax, and the totals; the credit note
 * derives its parts from these same classes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Model.Entities
{
    /// <summary>
    /// The electronic invoice of Hacienda's v4.2 schema. XmlFacturaElectronica writes it and reads
    /// it back with XmlSerializer; the parts take the root's namespace.
    /// </summary>
    [XmlRoot(Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica", IsNullable = false)]
    public class FacturaElectronica
    {
        /// <summary>
        /// In the example a 50-character key that contains NumeroConsecutivo.
        /// </summary>
        public string Clave { get; set; }
        /// <summary>
        /// Twenty characters in the example, repeated inside Clave.
        /// </summary>
        public string NumeroConsecutivo { get; set; }
        public DateTime FechaEmision { get; set; }
        public FacturaElectronicaEmisor Emisor { get; set; }
        public FacturaElectronicaReceptor Receptor { get; set; }
        public string CondicionVenta { get; set; }
        public string MedioPago { get; set; }
        /// <summary>
        /// Written as a DetalleServicio element holding one LineaDetalle per list item.
        /// </summary>
        [XmlArrayItem("LineaDetalle")]
        public List<FacturaElectronicaLineaDetalle> DetalleServicio { get; set; }
        public FacturaElectronicaResumenFactura ResumenFactura { get; set; }
        /// <summary>
        /// Declared last so that it is serialized last; null leaves it out entirely.
        /// </summary>
        public Otros Otros { get; set; }
    }

    /// <summary>
    /// NotaCreditoElectronicaEmisor inherits these properties, so changes here also change the
    /// credit note's issuer.
    /// </summary>
    public class FacturaElectronicaEmisor
    {
        public string Nombre { get; set; }
        public IdentificacionType Identificacion { get; set; }
        public UbicacionType Ubicacion { get; set; }
        public TelefonoType Telefono { get; set; }
        public string CorreoElectronico { get; set; }
    }

    public class FacturaElectronicaReceptor
    {
        public string Nombre { get; set; }
        public IdentificacionType Identificacion { get; set; }
        public UbicacionType Ubicacion { get; set; }
        public string CorreoElectronico { get; set; }
    }

    public class IdentificacionType
    {
        public string Tipo { get; set; }
        public string Numero { get; set; }
    }

    public class UbicacionType
    {
        public string Provincia { get; set; }
        public string Canton { get; set; }
        public string Distrito { get; set; }
        public string Barrio { get; set; }
        /// <summary>
        /// The example's receptor leaves Barrio and OtrasSenas null, so neither is written for it.
        /// </summary>
        public string OtrasSenas { get; set; }
    }

    public class TelefonoType
    {
        public string CodigoPais { get; set; }
        public string NumTelefono { get; set; }
    }

    public class FacturaElectronicaLineaDetalle
    {
        public int NumeroLinea { get; set; }
        /// <summary>
        /// Null leaves the code element out; the example never sets it.
        /// </summary>
        public CodigoType Codigo { get; set; }
        public decimal Cantidad { get; set; }
        public string UnidadMedida { get; set; }
        public string Detalle { get; set; }
        public decimal PrecioUnitario { get; set; }
        public decimal MontoTotal { get; set; }
        public decimal MontoDescuento { get; set; }
        public string NaturalezaDescuento { get; set; }
        public decimal SubTotal { get; set; }
        public ImpuestoType Impuesto { get; set; }
        /// <summary>
        /// The example sets SubTotal plus tax, for instance 1000 + 130 = 1130.
        /// </summary>
        public decimal MontoTotalLinea { get; set; }
    }

    public class CodigoType
    {
        public int Tipo { get; set; }
        public long Codigo { get; set; }
    }

    public class ImpuestoType
    {
        public int Codigo { get; set; }
        /// <summary>
        /// A percentage: 13 gives Monto 130 on a 1000 subtotal.
        /// </summary>
        public decimal Tarifa { get; set; }
        public decimal Monto { get; set; }
    }

    public class FacturaElectronicaResumenFactura
    {
        public string CodigoMoneda { get; set; }
        public decimal TipoCambio { get; set; }
        public decimal TotalServGravados { get; set; }
        public decimal TotalServExentos { get; set; }
        public decimal TotalMercanciasGravadas { get; set; }
        public decimal TotalMercanciasExentas { get; set; }
        public decimal TotalGravado { get; set; }
        public decimal TotalExento { get; set; }
        public decimal TotalVenta { get; set; }
        public decimal TotalDescuentos { get; set; }
        public decimal TotalVentaNeta { get; set; }
        public decimal TotalImpuesto { get; set; }
        /// <summary>
        /// In the example taken from the invoice's Total, while TotalVenta and TotalVentaNeta both
        /// hold its Subtotal.
        /// </summary>
        public decimal TotalComprobante { get; set; }
    }

    /// <summary>
    /// Free text for the receiver, written as the invoice's last element.
    /// </summary>
    public class Otros
    {
        public string OtroTexto { get; set; }
    }
}
