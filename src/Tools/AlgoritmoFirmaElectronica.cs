using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Linq;

namespace Model.Tools
{
    /// <summary>
    /// Signs a document with the company's certificate: an enveloped XML-DSig signature
    /// (RSA-SHA256) over the whole document, with the certificate in KeyInfo.
    /// </summary>
    public class AlgoritmoFirmaElectronica
    {
        private XDocument documento;

        public AlgoritmoFirmaElectronica(XDocument documento)
        {
            this.documento = documento;
        }

        /// <summary>
        /// Loads the PKCS#12 file; a wrong password throws. The signature becomes the root's last
        /// child.
        /// </summary>
        public XDocument firmar(string rutaCertificado, string password)
        {
            X509Certificate2 certificado = X509CertificateLoader.LoadPkcs12FromFile(rutaCertificado, password);
            XmlDocument xml = new XmlDocument();
            using (XmlReader reader = documento.CreateReader())
            {
                xml.Load(reader);
            }

            SignedXml signedXml = new SignedXml(xml);
            signedXml.SigningKey = certificado.GetRSAPrivateKey();
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;
            Reference reference = new Reference("");
            reference.DigestMethod = SignedXml.XmlDsigSHA256Url;
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(reference);
            signedXml.KeyInfo = new KeyInfo();
            signedXml.KeyInfo.AddClause(new KeyInfoX509Data(certificado));
            signedXml.ComputeSignature();

            xml.DocumentElement.AppendChild(xml.ImportNode(signedXml.GetXml(), true));
            return XDocument.Parse(xml.OuterXml);
        }
    }
}
