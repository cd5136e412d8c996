using System;
using System.Text;
using System.Xml;

namespace Model.Concrete
{
    /// <summary>
    /// The Base64 that the reception API takes documents in and hands replies back in.
    /// </summary>
    public class Codificador
    {
        public static string EncodeStrToBase64(string texto)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(texto));
        }

        public static XmlDocument DecodeBase64ToXML(string base64)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(base64)));
            return xml;
        }
    }
}
