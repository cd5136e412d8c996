/*
 * Does for credit notes what the invoice class does for invoices. createFromXml deserializes a
 * NotaCreditoElectronica from an XML string and returns null on any failure. createXml assembles
 * the NotaCreditoElectronica tree from the same kind of per-section builders. The namespaces here
 * are private fields of this class, fixed at initialization, so every instance writes the same
 * element namespace. Compared with the invoice, the tree has no MedioPago, line details have no
 * discount elements, and the summary holds fewer totals.
 */
using Model.Entities;
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Linq;
using System.Collections.Generic;

namespace Model.Concrete
{
    public class XmlNotaCreditoElectronica
    {
        /// <summary>
        /// Same contract as the invoice reader. A null or malformed string, a DOCTYPE, or a root
        /// the serializer cannot map to NotaCreditoElectronica is printed to the console and
        /// becomes a null result.
        /// </summary>
        public Entities.NotaCreditoElectronica createFromXml(string xml)
        {
            // Stays null on every failure path, because it is only assigned after Deserialize
            // returns.
            Entities.NotaCreditoElectronica facturaXml = null;
            StringReader stringReader = null;
            XmlSerializer xmlSerializer = null;
            XmlTextReader xmlReader = null;

            try
            {
                // Load the contents of the XML string
                stringReader = new StringReader(xml);
                // Instantiate an XmlSerializer for the credit note type
                xmlSerializer = new XmlSerializer(typeof(Entities.NotaCreditoElectronica));
                // Prohibiting DTDs makes any DOCTYPE throw, and the null resolver blocks fetching
                // external resources; both errors end in the catch below.
                xmlReader = new XmlTextReader(stringReader);
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                xmlReader.XmlResolver = null;
                // Deserialize the contents of the XML string
                facturaXml = (Entities.NotaCreditoElectronica)xmlSerializer.Deserialize(xmlReader);
            }
            catch (Exception e)
            {
                // Writes the exception with its stack trace to standard output and returns null
                // instead of rethrowing.
                Console.WriteLine("Error: " + e);
            }
            finally
            {
                // Close the XmlReader and StringReader instance variables
                if (xmlReader != null)
                {
                    // Runs in finally on success and failure alike; the null checks cover a
                    // failure before a reader existed.
                    xmlReader.Close();
                }

                if (stringReader != null)
                {
                    stringReader.Close();
                }
            }

            return facturaXml;
        }

        /// <summary>
        /// The note and its Emisor, Receptor, DetalleServicio and ResumenFactura are dereferenced
        /// without checks, so each must be non-null.
        /// </summary>
        public XElement createXml(NotaCreditoElectronica notaCredito)
        {
            // The plain xmlns attribute makes namespaceFE the default namespace. xsd and xsi are
            // declared as prefixes only, and nothing in the tree is placed in them.
            XElement fe = new XElement(namespaceFE + "NotaCreditoElectronica",
                        new XAttribute("xmlns", namespaceFE),
                        new XAttribute(XNamespace.Xmlns + "xsd", xsd),
                        new XAttribute(XNamespace.Xmlns + "xsi", xsi));

            XElement clave = new XElement(namespaceFE + "Clave", notaCredito.Clave);
            XElement numConsecutivo = new XElement(namespaceFE + "NumeroConsecutivo", notaCredito.NumeroConsecutivo);
            XElement fechaEmision = new XElement(namespaceFE + "FechaEmision", notaCredito.FechaEmision);

            XElement emisor = createEmisor(notaCredito.Emisor);
            XElement receptor = createReceptor(notaCredito.Receptor);

            XElement condicionVenta = new XElement(namespaceFE + "CondicionVenta", notaCredito.CondicionVenta);
            // ToList copies the lines into the List the builder takes; a null DetalleServicio
            // throws here.
            XElement detalleServicio = getDetalleServicio(notaCredito.DetalleServicio.ToList());
            XElement resumenFactura = getResumenFactura(notaCredito.ResumenFactura);

            // Add order is output order; unlike the invoice, there is no MedioPago between
            // CondicionVenta and DetalleServicio.
            fe.Add(clave);
            fe.Add(numConsecutivo);
            fe.Add(fechaEmision);
            fe.Add(emisor);
            fe.Add(receptor);
            fe.Add(condicionVenta);
            fe.Add(detalleServicio);
            fe.Add(resumenFactura);

            return fe;
        }

        // name space
        private XNamespace namespaceFE = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica";
        /// <summary>
        /// Field initializers run at construction, wherever they appear in the class, so these are
        /// set before createXml reads them.
        /// </summary>
        private XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private XNamespace xsd = "http://www.w3.org/2001/XMLSchema";

        /// <summary>
        /// Same shape as the invoice Emisor. Identificacion, Ubicacion and Telefono must be
        /// non-null, and a null scalar yields an empty element.
        /// </summary>
        private XElement createEmisor(NotaCreditoElectronicaEmisor emisor)
        {
            XElement emi = new XElement(namespaceFE + "Emisor");
            XElement nombre = new XElement(namespaceFE + "Nombre", emisor.Nombre);
            XElement identificacion = new XElement(namespaceFE + "Identificacion");
            XElement tipoIdentificacion = new XElement(namespaceFE + "Tipo", emisor.Identificacion.Tipo);
            XElement numeroIdentificacion = new XElement(namespaceFE + "Numero", emisor.Identificacion.Numero);
            XElement ubicacion = new XElement(namespaceFE + "Ubicacion");
            XElement provincia = new XElement(namespaceFE + "Provincia", emisor.Ubicacion.Provincia);
            XElement canton = new XElement(namespaceFE + "Canton", emisor.Ubicacion.Canton);
            XElement distrito = new XElement(namespaceFE + "Distrito", emisor.Ubicacion.Distrito);
            XElement barrio = new XElement(namespaceFE + "Barrio", emisor.Ubicacion.Barrio);
            XElement otrasSenas = new XElement(namespaceFE + "OtrasSenas", emisor.Ubicacion.OtrasSenas);
            XElement telefono = new XElement(namespaceFE + "Telefono");
            XElement codigoPais = new XElement(namespaceFE + "CodigoPais", emisor.Telefono.CodigoPais);
            XElement numTelefono = new XElement(namespaceFE + "NumTelefono", emisor.Telefono.NumTelefono);
            XElement correoElectronico = new XElement(namespaceFE + "CorreoElectronico", emisor.CorreoElectronico);

            identificacion.Add(tipoIdentificacion);
            identificacion.Add(numeroIdentificacion);
            ubicacion.Add(provincia);
            ubicacion.Add(canton);
            ubicacion.Add(distrito);
            ubicacion.Add(barrio);
            ubicacion.Add(otrasSenas);
            telefono.Add(codigoPais);
            telefono.Add(numTelefono);

            emi.Add(nombre);
            emi.Add(identificacion);
            emi.Add(ubicacion);
            emi.Add(telefono);
            emi.Add(correoElectronico);

            return emi;
        }

        /// <summary>
        /// Receptor omits Barrio, OtrasSenas and Telefono. A null Identificacion yields empty Tipo
        /// and Numero, while Ubicacion is required.
        /// </summary>
        private XElement createReceptor(NotaCreditoElectronicaReceptor receptor)
        {
            XElement rece = new XElement(namespaceFE + "Receptor");
            XElement nombre = new XElement(namespaceFE + "Nombre", receptor.Nombre);
            XElement identificacion = new XElement(namespaceFE + "Identificacion");
            XElement tipoIdentificacion = new XElement(namespaceFE + "Tipo", receptor.Identificacion?.Tipo ?? "");
            XElement numeroIdentificacion = new XElement(namespaceFE + "Numero", receptor.Identificacion?.Numero ?? "");
            XElement ubicacion = new XElement(namespaceFE + "Ubicacion");
            XElement provincia = new XElement(namespaceFE + "Provincia", receptor.Ubicacion.Provincia);
            XElement canton = new XElement(namespaceFE + "Canton", receptor.Ubicacion.Canton);
            XElement distrito = new XElement(namespaceFE + "Distrito", receptor.Ubicacion.Distrito);
            // A null email leaves CorreoElectronico out.
            XElement correoElectronico = new XElement(namespaceFE + "CorreoElectronico", receptor.CorreoElectronico);

            identificacion.Add(tipoIdentificacion);
            identificacion.Add(numeroIdentificacion);
            ubicacion.Add(provincia);
            ubicacion.Add(canton);
            ubicacion.Add(distrito);

            rece.Add(nombre);
            rece.Add(identificacion);
            rece.Add(ubicacion);
            // Null content would still produce an empty tag, so only this check keeps
            // CorreoElectronico out.
            if (receptor.CorreoElectronico != null)
                rece.Add(correoElectronico);

            return rece;
        }

        /// <summary>
        /// One LineaDetalle per entry, in list order and with NumeroLinea copied as given. There
        /// are no MontoDescuento or NaturalezaDescuento elements, so SubTotal follows MontoTotal
        /// directly.
        /// </summary>
        private XElement getDetalleServicio(List<NotaCreditoElectronicaDetalleServicioLineaDetalle> detalles)
        {
            XElement ds = new XElement(namespaceFE + "DetalleServicio");

            foreach (NotaCreditoElectronicaDetalleServicioLineaDetalle d in detalles)
            {
                XElement lineaDetalle = new XElement(namespaceFE + "LineaDetalle");
                XElement numeroLinea = new XElement(namespaceFE + "NumeroLinea", d.NumeroLinea);
                XElement codigo = new XElement(namespaceFE + "Codigo");
                // A missing Codigo still produces the block, with Tipo and Codigo set to 0.
                XElement tipo = new XElement(namespaceFE + "Tipo", d.Codigo?.Tipo ?? 0);
                XElement codigoProducto = new XElement(namespaceFE + "Codigo", d.Codigo?.Codigo ?? 0);
                XElement cantidad = new XElement(namespaceFE + "Cantidad", d.Cantidad);
                XElement unidadMedida = new XElement(namespaceFE + "UnidadMedida", d.UnidadMedida);
                XElement detalle = new XElement(namespaceFE + "Detalle", d.Detalle);
                XElement precioUnitario = new XElement(namespaceFE + "PrecioUnitario", d.PrecioUnitario);
                XElement montoTotal = new XElement(namespaceFE + "MontoTotal", d.MontoTotal);
                // Two decimals with a dot in every culture, e.g. 1234.5 is written as 1234.50.
                XElement subTotal = new XElement(namespaceFE + "SubTotal", d.SubTotal.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));

                XElement impuesto = new XElement(namespaceFE + "Impuesto");
                // A line with no Impuesto gets Codigo, Tarifa and Monto of 0 instead of omitting
                // the block.
                XElement codigoImpuesto = new XElement(namespaceFE + "Codigo", d.Impuesto?.Codigo ?? 0);
                XElement tarifa = new XElement(namespaceFE + "Tarifa", d.Impuesto?.Tarifa ?? 0);
                XElement monto = new XElement(namespaceFE + "Monto", d.Impuesto?.Monto ?? 0);
                XElement montoTotalLinea = new XElement(namespaceFE + "MontoTotalLinea", d.MontoTotalLinea.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));

                codigo.Add(tipo);
                codigo.Add(codigoProducto);
                impuesto.Add(codigoImpuesto);
                impuesto.Add(tarifa);
                impuesto.Add(monto);

                lineaDetalle.Add(numeroLinea);
                lineaDetalle.Add(codigo);
                lineaDetalle.Add(cantidad);
                lineaDetalle.Add(unidadMedida);
                lineaDetalle.Add(detalle);
                lineaDetalle.Add(precioUnitario);
                lineaDetalle.Add(montoTotal);
                lineaDetalle.Add(subTotal);
                lineaDetalle.Add(impuesto);
                lineaDetalle.Add(montoTotalLinea);

                ds.Add(lineaDetalle);
            }

            return ds;
        }

        /// <summary>
        /// Writes eight summary elements, against thirteen for the invoice: there is no TipoCambio,
        /// service totals, exempt totals or TotalExento. Values are copied unchanged and only
        /// CodigoMoneda has a null default.
        /// </summary>
        private XElement getResumenFactura(NotaCreditoElectronicaResumenFactura resumenFactura)
        {
            XElement rf = new XElement(namespaceFE + "ResumenFactura");
            XElement codigoMoneda = new XElement(namespaceFE + "CodigoMoneda", resumenFactura.CodigoMoneda ?? "");
            XElement totalMercanciasGravadas = new XElement(namespaceFE + "TotalMercanciasGravadas", resumenFactura.TotalMercanciasGravadas);
            XElement totalGravado = new XElement(namespaceFE + "TotalGravado", resumenFactura.TotalGravado);
            XElement totalVenta = new XElement(namespaceFE + "TotalVenta", resumenFactura.TotalVenta);
            XElement totalDescuentos = new XElement(namespaceFE + "TotalDescuentos", resumenFactura.TotalDescuentos);
            XElement totalVentaNeta = new XElement(namespaceFE + "TotalVentaNeta", resumenFactura.TotalVentaNeta);
            XElement totalImpuesto = new XElement(namespaceFE + "TotalImpuesto", resumenFactura.TotalImpuesto);
            XElement totalComprobante = new XElement(namespaceFE + "TotalComprobante", resumenFactura.TotalComprobante);

            rf.Add(codigoMoneda);
            rf.Add(totalMercanciasGravadas);
            rf.Add(totalGravado);
            rf.Add(totalVenta);
            rf.Add(totalDescuentos);
            rf.Add(totalVentaNeta);
            rf.Add(totalImpuesto);
            rf.Add(totalComprobante);

            return rf;
        }
    }
}
