using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Model.Entities
{
    /// <summary>
    /// The electronic credit note of Hacienda's v4.2 schema. Its parts have the invoice's shape, in
    /// the credit note's namespace; XmlNotaCreditoElectronica writes fewer of them.
    /// </summary>
    [XmlRoot(Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica", IsNullable = false)]
    public class NotaCreditoElectronica
    {
        public string Clave { get; set; }
        public string NumeroConsecutivo { get; set; }
        public DateTime FechaEmision { get; set; }
        public NotaCreditoElectronicaEmisor Emisor { get; set; }
        public NotaCreditoElectronicaReceptor Receptor { get; set; }
        public string CondicionVenta { get; set; }
        [XmlArrayItem("LineaDetalle")]
        public List<NotaCreditoElectronicaDetalleServicioLineaDetalle> DetalleServicio { get; set; }
        public NotaCreditoElectronicaResumenFactura ResumenFactura { get; set; }
    }

    public class NotaCreditoElectronicaEmisor : FacturaElectronicaEmisor { }

    public class NotaCreditoElectronicaReceptor : FacturaElectronicaReceptor { }

    public class NotaCreditoElectronicaDetalleServicioLineaDetalle : FacturaElectronicaLineaDetalle { }

    public class NotaCreditoElectronicaResumenFactura : FacturaElectronicaResumenFactura { }
}
