using Model.Entities;
using System.Xml.Linq;

namespace Model.Concrete
{
    public class XmlOtros
    {
        /// <summary>
        /// Adds the Otros element, in the root's namespace, as the root's last child.
        /// </summary>
        public void appendOtros(XDocument xDoc, Otros otros)
        {
            XNamespace ns = xDoc.Root.Name.Namespace;
            xDoc.Root.Add(new XElement(ns + "Otros", new XElement(ns + "OtroTexto", otros.OtroTexto)));
        }
    }
}
