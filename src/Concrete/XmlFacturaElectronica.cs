/*
 * Converts electronic invoice data to and from XML. createFromXml reads an XML string into a
 * FacturaElectronica with XmlSerializer and returns null on any failure. createXml goes the other
 * way and builds a FacturaElectronica element tree with LINQ to XML. It creates the root's simple
 * children itself and passes the emitter, receiver, line details and summary to one private
 * builder each, then appends the subtrees they return. Every element name is built from the
 * namespaceFE member of the nameSpace field, which the constructor sets, so all elements share one
 * namespace.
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
    public class XmlFacturaElectronica
    {
        /// <summary>
        /// Supplies namespaceFE for every element name and the ds, vc and xs namespaces declared on
        /// the root. The field is public and read on each call, so assigning a different object
        /// changes the namespaces of later createXml output.
        /// </summary>
        public NameSpaceFactura nameSpace;

        /// <summary>
        /// Sets nameSpace before any method runs, because createXml and every builder read it
        /// without a null check.
        /// </summary>
        public XmlFacturaElectronica() {
            nameSpace = new NameSpaceFactura();
        }

        /// <summary>
        /// Returns the deserialized invoice or null. Any exception is printed to the console and
        /// swallowed: a null string (StringReader throws), malformed XML, a DOCTYPE, or a root the
        /// serializer cannot map to the type. Callers must therefore test for null rather than
        /// catch.
        /// </summary>
        public Entities.FacturaElectronica createFromXml(string xml)
        {
            // Stays null on every failure path, because it is only assigned once Deserialize
            // completes.
            Entities.FacturaElectronica facturaXml = null;
            StringReader stringReader = null;
            XmlSerializer xmlSerializer = null;
            XmlTextReader xmlReader = null;

            try
            {
                // Load the contents of the XML string
                stringReader = new StringReader(xml);
                // Instantiate an XmlSerializer for the invoice type
                xmlSerializer = new XmlSerializer(typeof(Entities.FacturaElectronica));
                // DtdProcessing.Prohibit makes any DOCTYPE throw an XmlException, and a null
                // XmlResolver stops the reader from fetching external resources. The input is
                // therefore read only as self-contained XML.
                xmlReader = new XmlTextReader(stringReader);
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                xmlReader.XmlResolver = null;
                // Deserialize the contents of the XML string
                facturaXml = (Entities.FacturaElectronica)xmlSerializer.Deserialize(xmlReader);
            }
            catch (Exception e)
            {
                // Writes the full exception text, stack trace included, to standard output;
                // nothing is rethrown.
                Console.WriteLine("Error: " + e);
            }
            finally
            {
                // Close the XmlReader and StringReader instance variables
                if (xmlReader != null)
                {
                    // Runs in finally whether or not deserialization succeeded; the null checks
                    // cover a failure before either reader was created.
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
        /// Builds the whole invoice tree. The factura and its Emisor, Receptor, DetalleServicio and
        /// ResumenFactura are dereferenced without checks, so each must be non-null. An empty
        /// DetalleServicio yields an empty DetalleServicio element.
        /// </summary>
        public XElement createXml(Entities.FacturaElectronica factura)
        {
            // The plain xmlns attribute makes namespaceFE the default namespace, so elements
            // serialize without a prefix. The ds, vc and xs attributes only declare prefixes; no
            // element built here uses them.
            XElement fe = new XElement(nameSpace.namespaceFE + "FacturaElectronica",
                       new XAttribute("xmlns", nameSpace.namespaceFE),
                       new XAttribute(XNamespace.Xmlns + "ds", nameSpace.ds),
                       new XAttribute(XNamespace.Xmlns + "vc", nameSpace.vc),
                       new XAttribute(XNamespace.Xmlns + "xs", nameSpace.xs));

            XElement clave = new XElement(nameSpace.namespaceFE + "Clave", factura.Clave);
            XElement numConsecutivo = new XElement(nameSpace.namespaceFE + "NumeroConsecutivo", factura.NumeroConsecutivo);
            // Non-string values go through LINQ to XML's own conversion rather than the current
            // culture. If FechaEmision is a DateTime, for example, it is written in round-trip ISO
            // 8601 form.
            XElement fechaEmision = new XElement(nameSpace.namespaceFE + "FechaEmision", factura.FechaEmision);

            XElement emisor = createEmisor(factura.Emisor);
            XElement receptor = createReceptor(factura.Receptor);
            
            XElement condicionVenta = new XElement(nameSpace.namespaceFE + "CondicionVenta", factura.CondicionVenta);
            XElement medioPago = new XElement(nameSpace.namespaceFE + "MedioPago", factura.MedioPago);
            // ToList copies the line sequence into the List the builder takes; a null
            // DetalleServicio throws here.
            XElement detalleServicio = getDetalleServicio(factura.DetalleServicio.ToList()); 
            XElement resumenFactura = getResumenFactura(factura.ResumenFactura);
             
            // The order of these Add calls is the child order in the output XML, so moving a call
            // moves its element.
            fe.Add(clave);
            fe.Add(numConsecutivo);
            fe.Add(fechaEmision);
            fe.Add(emisor);
            fe.Add(receptor);
            fe.Add(condicionVenta);
            fe.Add(medioPago);
            fe.Add(detalleServicio);
            fe.Add(resumenFactura);
             
            return fe;
        }

        /// <summary>
        /// Builds Emisor from Nombre, Identificacion (Tipo, Numero), Ubicacion (Provincia to
        /// OtrasSenas), Telefono and CorreoElectronico. No part is optional here: a null
        /// Identificacion, Ubicacion or Telefono throws NullReferenceException, while a null scalar
        /// just yields an empty element.
        /// </summary>
        private XElement createEmisor(FacturaElectronicaEmisor emisor) {
            XElement emi = new XElement(nameSpace.namespaceFE + "Emisor");
            XElement nombre = new XElement(nameSpace.namespaceFE + "Nombre", emisor.Nombre);
            XElement identificacion = new XElement(nameSpace.namespaceFE + "Identificacion");
            XElement tipoIdentificacion = new XElement(nameSpace.namespaceFE + "Tipo", emisor.Identificacion.Tipo);
            XElement numeroIdentificacion = new XElement(nameSpace.namespaceFE + "Numero", emisor.Identificacion.Numero);
            XElement ubicacion = new XElement(nameSpace.namespaceFE + "Ubicacion");
            XElement provincia = new XElement(nameSpace.namespaceFE + "Provincia", emisor.Ubicacion.Provincia);
            XElement canton = new XElement(nameSpace.namespaceFE + "Canton", emisor.Ubicacion.Canton);
            XElement distrito = new XElement(nameSpace.namespaceFE + "Distrito", emisor.Ubicacion.Distrito);
            XElement barrio = new XElement(nameSpace.namespaceFE + "Barrio", emisor.Ubicacion.Barrio);
            XElement otrasSenas = new XElement(nameSpace.namespaceFE + "OtrasSenas", emisor.Ubicacion.OtrasSenas);
            XElement telefono = new XElement(nameSpace.namespaceFE + "Telefono");
            XElement codigoPais = new XElement(nameSpace.namespaceFE + "CodigoPais", emisor.Telefono.CodigoPais);
            XElement numTelefono = new XElement(nameSpace.namespaceFE + "NumTelefono", emisor.Telefono.NumTelefono);
            XElement correoElectronico = new XElement(nameSpace.namespaceFE + "CorreoElectronico", emisor.CorreoElectronico);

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
        /// Builds Receptor with fewer parts than Emisor: there is no Barrio, OtrasSenas or
        /// Telefono. A missing Identificacion still produces Tipo and Numero, left empty through ??
        /// "", but Ubicacion must be present.
        /// </summary>
        private XElement createReceptor(FacturaElectronicaReceptor receptor) {
            XElement rece = new XElement(nameSpace.namespaceFE + "Receptor");
            XElement nombre = new XElement(nameSpace.namespaceFE + "Nombre", receptor.Nombre);
            XElement identificacion = new XElement(nameSpace.namespaceFE + "Identificacion");
            XElement tipoIdentificacion = new XElement(nameSpace.namespaceFE + "Tipo", receptor.Identificacion?.Tipo ?? "");
            XElement numeroIdentificacion = new XElement(nameSpace.namespaceFE + "Numero", receptor.Identificacion?.Numero ?? "");
            XElement ubicacion = new XElement(nameSpace.namespaceFE + "Ubicacion");
            XElement provincia = new XElement(nameSpace.namespaceFE + "Provincia", receptor.Ubicacion.Provincia);
            XElement canton = new XElement(nameSpace.namespaceFE + "Canton", receptor.Ubicacion.Canton);
            XElement distrito = new XElement(nameSpace.namespaceFE + "Distrito", receptor.Ubicacion.Distrito);
            // When the buyer has no email, CorreoElectronico is left out.
            XElement correoElectronico = new XElement(nameSpace.namespaceFE + "CorreoElectronico", receptor.CorreoElectronico);

            identificacion.Add(tipoIdentificacion);
            identificacion.Add(numeroIdentificacion);
            ubicacion.Add(provincia);
            ubicacion.Add(canton);
            ubicacion.Add(distrito);

            rece.Add(nombre);
            rece.Add(identificacion);
            rece.Add(ubicacion);
            // An XElement with null content still serializes as an empty tag. The check is
            // therefore what actually keeps the element out.
            if (receptor.CorreoElectronico != null)
                rece.Add(correoElectronico);

            return rece;
        }

        /// <summary>
        /// Emits one LineaDetalle per entry in list order. NumeroLinea is copied from each entry
        /// rather than renumbered, so gaps or duplicates pass through unchanged.
        /// </summary>
        private XElement getDetalleServicio(List<FacturaElectronicaLineaDetalle> detalles) { 
            XElement ds = new XElement(nameSpace.namespaceFE + "DetalleServicio");

            foreach(FacturaElectronicaLineaDetalle d in detalles) {
                XElement lineaDetalle = new XElement(nameSpace.namespaceFE + "LineaDetalle");
                XElement numeroLinea = new XElement(nameSpace.namespaceFE + "NumeroLinea", d.NumeroLinea);
                XElement codigo = new XElement(nameSpace.namespaceFE + "Codigo");
                // A line with no Codigo still gets a Codigo block, with Tipo and Codigo both
                // written as 0.
                XElement tipo = new XElement(nameSpace.namespaceFE + "Tipo", d.Codigo?.Tipo ?? 0);
                XElement codigoProducto = new XElement(nameSpace.namespaceFE + "Codigo", d.Codigo?.Codigo ?? 0);
                XElement cantidad = new XElement(nameSpace.namespaceFE + "Cantidad", d.Cantidad);
                XElement unidadMedida = new XElement(nameSpace.namespaceFE + "UnidadMedida", d.UnidadMedida);
                XElement detalle = new XElement(nameSpace.namespaceFE + "Detalle", d.Detalle);
                XElement precioUnitario = new XElement(nameSpace.namespaceFE + "PrecioUnitario", d.PrecioUnitario);
                XElement montoTotal = new XElement(nameSpace.namespaceFE + "MontoTotal", d.MontoTotal);
              
                XElement montoDescuento = new XElement(nameSpace.namespaceFE + "MontoDescuento", d.MontoDescuento);
                // Using "" in place of null keeps NaturalezaDescuento present with no text. It is
                // added on every line, even when MontoDescuento is zero.
                XElement naturalezaDescuento = new XElement(nameSpace.namespaceFE + "NaturalezaDescuento", d.NaturalezaDescuento ?? ""); 
                // F2 with the invariant culture fixes two decimals and a dot separator on any
                // machine: 1234.5 becomes 1234.50 and 3.456 becomes 3.46.
                XElement subTotal = new XElement(nameSpace.namespaceFE + "SubTotal", d.SubTotal.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                
                XElement impuesto = new XElement(nameSpace.namespaceFE + "Impuesto");
                // A line without Impuesto still gets an Impuesto block, with Codigo, Tarifa and
                // Monto all 0.
                XElement codigoImpuesto = new XElement(nameSpace.namespaceFE + "Codigo", d.Impuesto?.Codigo ?? 0);
                XElement tarifa = new XElement(nameSpace.namespaceFE + "Tarifa", d.Impuesto?.Tarifa ?? 0);
                XElement monto = new XElement(nameSpace.namespaceFE + "Monto", d.Impuesto?.Monto ?? 0);
                // Only SubTotal and MontoTotalLinea get this fixed formatting. The other amounts
                // keep whatever digits LINQ to XML's conversion produces.
                XElement montoTotalLinea = new XElement(nameSpace.namespaceFE + "MontoTotalLinea", d.MontoTotalLinea.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));

                codigo.Add(tipo);
                codigo.Add(codigoProducto);
                impuesto.Add(codigoImpuesto);
                impuesto.Add(tarifa );
                impuesto.Add(monto);

                lineaDetalle.Add(numeroLinea);
                lineaDetalle.Add(codigo);
                lineaDetalle.Add(cantidad);
                lineaDetalle.Add(unidadMedida);
                lineaDetalle.Add(detalle);
                lineaDetalle.Add(precioUnitario);
                lineaDetalle.Add(montoTotal);
                lineaDetalle.Add(montoDescuento);
                lineaDetalle.Add(naturalezaDescuento);
                lineaDetalle.Add(subTotal);
                lineaDetalle.Add(impuesto);
                lineaDetalle.Add(montoTotalLinea);

                ds.Add(lineaDetalle);
            }

            return ds;
        }

        /// <summary>
        /// Writes thirteen summary elements in fixed order, copying values as given; nothing checks
        /// that the totals agree with the lines. Only CodigoMoneda is guarded and becomes an empty
        /// element when null, and a null resumenFactura throws.
        /// </summary>
        private XElement getResumenFactura(FacturaElectronicaResumenFactura resumenFactura) {
            XElement rf = new XElement(nameSpace.namespaceFE + "ResumenFactura");
            XElement codigoMoneda = new XElement(nameSpace.namespaceFE + "CodigoMoneda", resumenFactura.CodigoMoneda ?? "");
            XElement tipoCambio = new XElement(nameSpace.namespaceFE + "TipoCambio", resumenFactura.TipoCambio);
            XElement totalServGravados = new XElement(nameSpace.namespaceFE + "TotalServGravados", resumenFactura.TotalServGravados);
            XElement totalServExentos = new XElement(nameSpace.namespaceFE + "TotalServExentos", resumenFactura.TotalServExentos);
            XElement totalMercanciasGravadas = new XElement(nameSpace.namespaceFE + "TotalMercanciasGravadas", resumenFactura.TotalMercanciasGravadas);
            XElement totalMercanciasExentas = new XElement(nameSpace.namespaceFE + "TotalMercanciasExentas", resumenFactura.TotalMercanciasExentas);
            XElement totalGravado = new XElement(nameSpace.namespaceFE + "TotalGravado", resumenFactura.TotalGravado);
            XElement totalExento = new XElement(nameSpace.namespaceFE + "TotalExento", resumenFactura.TotalExento);
            XElement totalVenta = new XElement(nameSpace.namespaceFE + "TotalVenta", resumenFactura.TotalVenta);
            XElement totalDescuentos = new XElement(nameSpace.namespaceFE + "TotalDescuentos", resumenFactura.TotalDescuentos);
            XElement totalVentaNeta = new XElement(nameSpace.namespaceFE + "TotalVentaNeta", resumenFactura.TotalVentaNeta);
            XElement totalImpuesto = new XElement(nameSpace.namespaceFE + "TotalImpuesto", resumenFactura.TotalImpuesto);
            XElement totalComprobante = new XElement(nameSpace.namespaceFE + "TotalComprobante", resumenFactura.TotalComprobante);

            rf.Add(codigoMoneda);
            rf.Add(tipoCambio);
            rf.Add(totalServGravados);
            rf.Add(totalServExentos);
            rf.Add(totalMercanciasGravadas);
            rf.Add(totalMercanciasExentas);
            rf.Add(totalGravado);
            rf.Add(totalExento);
            rf.Add(totalVenta);
            rf.Add(totalDescuentos);
            rf.Add(totalVentaNeta);
            rf.Add(totalImpuesto);
            rf.Add(totalComprobante);

            return rf;
        }
    }
}
