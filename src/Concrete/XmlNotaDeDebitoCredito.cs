using Model.Entities;
using System.Xml.Linq;

namespace Model.Concrete
{
    /// <summary>
    /// Builds a debit note from an invoice: the invoice's children under a NotaDebitoElectronica
    /// root, all in the v4.2 debit-note namespace.
    /// </summary>
    public class XmlNotaDeDebitoCredito
    {
        private XNamespace namespaceND = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaDebitoElectronica";

        public XElement createXml(FacturaElectronica factura)
        {
            XmlFacturaElectronica xmlFactura = new XmlFacturaElectronica();
            xmlFactura.nameSpace.namespaceFE = namespaceND;
            XElement root = xmlFactura.createXml(factura);
            root.Name = namespaceND + "NotaDebitoElectronica";
            return root;
        }
    }
}
