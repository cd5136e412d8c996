/*
 * Builds invoice, debit note and credit note XML through the library's services, then checks
 * element order, namespace and signature. It also round-trips the Xml* serializers and checks that
 * they reject truncated or DTD-bearing text. The signing tests first call Entorno.GuardarEmpresa,
 * so that a company row holding the certificate path and PIN exists. firmaValida checks each
 * signed result after reparsing it from text.
 */
using Model.Concrete;
using Model.Entities;
using Model.Services;
using System.Linq;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace Model.Tests
{
    public class DocumentosXmlTests
    {
        /// <summary>
        /// Every element of a built invoice is expected in this namespace, not only the root. The
        /// debit note test uses its own namespace.
        /// </summary>
        private const string NamespaceFE = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica";

        /// <summary>Checks the signature the way a receiver reads the document: from its text.</summary>
        private static bool firmaValida(XDocument documento)
        {
            // The check runs on a fresh XmlDocument parsed from the serialized text, so it depends
            // only on what that text holds.
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(documento.ToString());
            SignedXml signedXml = new SignedXml(xml);
            // This takes the first Signature element in the XML-DSig namespace. CheckSignature
            // with no argument verifies against the key carried in that element's KeyInfo.
            signedXml.LoadXml((XmlElement)xml.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            return signedXml.CheckSignature();
        }

        [Fact]
        public void BuildXml_DeUnaFactura_EscribeSusPartesEnOrdenYFirmaConElCertificadoDeLaEmpresa()
        {
            Entorno.GuardarEmpresa();
            FacturaElectronica factura = Entorno.Factura();

            // With no signing argument, the root children are exactly the nine parts listed below.
            // Otros is set on this invoice but is expected to be left out for this receiver. The
            // value 565.00 is the 565 line total written with two decimals.
            XDocument xml = Entorno.FacturaServices().BuildXml(factura, Entorno.Invoice());

            Assert.Equal(XName.Get("FacturaElectronica", NamespaceFE), xml.Root.Name);
            Assert.Equal(new[] { "Clave", "NumeroConsecutivo", "FechaEmision", "Emisor", "Receptor", "CondicionVenta", "MedioPago", "DetalleServicio", "ResumenFactura" },
                xml.Root.Elements().Select(e => e.Name.LocalName));
            Assert.All(xml.Root.Descendants(), e => Assert.Equal(NamespaceFE, e.Name.NamespaceName));
            Assert.Equal("565.00", xml.Root.Descendants(XName.Get("MontoTotalLinea", NamespaceFE)).Single().Value);

            // Passing true appends the signature as the root's last child.
            XDocument firmado = Entorno.FacturaServices().BuildXml(factura, Entorno.Invoice(), true);
            Assert.Equal("Signature", firmado.Root.Elements().Last().Name.LocalName);
            Assert.True(firmaValida(firmado));
        }

        [Fact]
        public void BuildXml_ParaElReceptorEspecial_AgregaOtrosComoUltimoNodo()
        {
            // Only for this receiver name is the invoice's Otros text expected to appear, as the
            // last root child. The document for the default receiver must lack it.
            XDocument xml = Entorno.FacturaServices().BuildXml(Entorno.Factura("Auto Mercado S.A."), Entorno.Invoice());

            XElement otros = xml.Root.Elements().Last();
            Assert.Equal(XName.Get("Otros", NamespaceFE), otros.Name);
            Assert.Equal("Orden 4500012345", otros.Value);
            Assert.DoesNotContain(Entorno.FacturaServices().BuildXml(Entorno.Factura(), Entorno.Invoice()).Root.Elements(), e => e.Name.LocalName == "Otros");
        }

        [Fact]
        public void BuildXml_ComoNotaDeDebito_UsaLaRaizYElNamespaceDeLaNotaDeDebito()
        {
            Entorno.GuardarEmpresa();
            XNamespace nd = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaDebitoElectronica";

            // The fourth argument selects the debit note. The same invoice data goes under another
            // root and namespace, and MedioPago stays the seventh child (index 6).
            XDocument xml = Entorno.FacturaServices().BuildXml(Entorno.Factura(), Entorno.Invoice(), true, true);

            Assert.Equal(nd + "NotaDebitoElectronica", xml.Root.Name);
            Assert.Equal(nd + "MedioPago", xml.Root.Elements().ElementAt(6).Name);
            Assert.True(firmaValida(xml));
        }

        [Fact]
        public void BuildXml_ConLaClaveEquivocadaDelCertificado_DevuelveNull()
        {
            // A PIN that does not open the certificate makes signed building return null for both
            // document kinds, instead of throwing.
            Entorno.GuardarEmpresa(pin: "0000");

            Assert.Null(Entorno.FacturaServices().BuildXml(Entorno.Factura(), Entorno.Invoice(), true));
            Assert.Null(Entorno.NotaServices().BuildXml(Entorno.NotaCredito(), Entorno.CreditMemo(), true));
        }

        [Fact]
        public void BuildXml_DeUnaNotaDeCredito_EscribeMenosPartesYFirma()
        {
            Entorno.GuardarEmpresa();
            var services = Entorno.NotaServices();

            // The credit note omits MedioPago, and its ResumenFactura is expected to have exactly
            // eight children.
            XDocument xml = services.BuildXml(Entorno.NotaCredito(), Entorno.CreditMemo());
            XDocument firmado = services.BuildXml(Entorno.NotaCredito(), Entorno.CreditMemo(), true);

            Assert.Equal("NotaCreditoElectronica", xml.Root.Name.LocalName);
            Assert.DoesNotContain(xml.Root.Elements(), e => e.Name.LocalName == "MedioPago");
            Assert.Equal(8, xml.Root.Element(xml.Root.Name.Namespace + "ResumenFactura").Elements().Count());
            Assert.True(firmaValida(firmado));
        }

        [Fact]
        public void CreateFromXml_LeeLoQueCreateXmlEscribio()
        {
            FacturaElectronica factura = Entorno.Factura();
            NotaCreditoElectronica nota = Entorno.NotaCredito();
            // SubTotal is moved away from the 500 and 250 that the other amounts imply. That way
            // the values read back can only come from the written field, not from a recomputation.
            factura.DetalleServicio[0].SubTotal = 1500;
            nota.DetalleServicio[0].SubTotal = 1250;

            // Each serializer's createXml output is turned into text and parsed by createFromXml
            // of the same class.
            FacturaElectronica leida = new XmlFacturaElectronica().createFromXml(new XmlFacturaElectronica().createXml(factura).ToString());
            NotaCreditoElectronica notaLeida = new XmlNotaCreditoElectronica().createFromXml(new XmlNotaCreditoElectronica().createXml(nota).ToString());

            Assert.Equal(factura.Clave, leida.Clave);
            Assert.Equal(factura.FechaEmision, leida.FechaEmision);
            Assert.Equal("3101123456", leida.Emisor.Identificacion.Numero);
            Assert.Equal("Frente al parque", leida.Emisor.Ubicacion.OtrasSenas);
            Assert.Equal("3101654321", leida.Receptor.Identificacion.Numero);
            Assert.Equal(1001, leida.DetalleServicio.Single().Codigo.Codigo);
            Assert.Equal(65m, leida.DetalleServicio.Single().Impuesto.Monto);
            Assert.Equal(1500m, leida.DetalleServicio.Single().SubTotal);
            Assert.Equal(565m, leida.ResumenFactura.TotalComprobante);
            Assert.Equal(nota.Clave, notaLeida.Clave);
            Assert.Equal("Devolución", notaLeida.DetalleServicio.Single().Detalle);
            Assert.Equal(1250m, notaLeida.DetalleServicio.Single().SubTotal);
            Assert.Equal(282.5m, notaLeida.ResumenFactura.TotalComprobante);
        }

        [Fact]
        public void CreateFromXml_DeUnXmlMalFormadoOConDoctype_DevuelveNull()
        {
            string xml = new XmlFacturaElectronica().createXml(Entorno.Factura()).ToString();
            // The prefixed DOCTYPE with an internal entity leaves the XML otherwise well formed,
            // so the null it must yield comes from refusing the DTD itself. Cutting 10 characters
            // off the end instead breaks well-formedness.
            string conDoctype = "<!DOCTYPE FacturaElectronica [<!ENTITY e \"x\">]>" + xml;

            Assert.Null(new XmlFacturaElectronica().createFromXml(xml.Substring(0, xml.Length - 10)));
            Assert.Null(new XmlFacturaElectronica().createFromXml(conDoctype));
            // An unclosed root on its own is also expected to give null, not an exception.
            Assert.Null(new XmlNotaCreditoElectronica().createFromXml("<NotaCreditoElectronica>"));
            Assert.Null(new XmlNotaCreditoElectronica().createFromXml(conDoctype.Replace("FacturaElectronica", "NotaCreditoElectronica")));
        }
    }
}
