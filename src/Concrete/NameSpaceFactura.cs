using System.Xml.Linq;

namespace Model.Concrete
{
    /// <summary>
    /// The namespaces of Hacienda's v4.2 invoice: its own, and those that its root declares.
    /// </summary>
    public class NameSpaceFactura
    {
        public XNamespace namespaceFE = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica";
        public XNamespace ds = "http://www.w3.org/2000/09/xmldsig#";
        public XNamespace vc = "http://www.w3.org/2007/XMLSchema-versioning";
        public XNamespace xs = "http://www.w3.org/2001/XMLSchema";
    }
}
