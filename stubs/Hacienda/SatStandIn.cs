// Stand-in for the SAT's (Mexico's tax authority) CFDI status service, which can't be reached from
// here. Own code, written from the Model library's WCF client: it answers the Consulta operation in
// SOAP 1.1 about the CFDIs registered with it.
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Hacienda
{
    public class SatStandIn
    {
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace servicio = "http://tempuri.org/";
        private static readonly XNamespace acuse = "http://schemas.datacontract.org/2004/07/Sat.Cfdi.Negocio.ConsultaCfdi.Servicio";

        private readonly ConcurrentBag<(string uuid, string rfcEmisor, string rfcReceptor, decimal total, string estado)> cfdis =
            new ConcurrentBag<(string, string, string, decimal, string)>();

        /// <summary>Registers a CFDI with its state, such as Vigente or Cancelado.</summary>
        public void Registrar(string uuid, string rfcEmisor, string rfcReceptor, decimal total, string estado)
        {
            cfdis.Add((uuid, rfcEmisor, rfcReceptor, total, estado));
        }

        /// <summary>
        /// Reads the expresionImpresa (?re=…&amp;rr=…&amp;tt=…&amp;id=…) and answers the Acuse of the
        /// CFDI whose four values all match, or the not-found Acuse.
        /// </summary>
        public IResult Consulta(HttpRequest request)
        {
            XDocument sobre = XDocument.LoadAsync(request.Body, LoadOptions.None, default).Result;
            string expresion = sobre.Descendants().First(e => e.Name.LocalName == "expresionImpresa").Value;
            var valores = expresion.TrimStart('?').Split('&').Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
            decimal total;
            bool conTotal = decimal.TryParse(valores.GetValueOrDefault("tt"), NumberStyles.Number, CultureInfo.InvariantCulture, out total);
            var cfdi = cfdis.FirstOrDefault(c => conTotal && c.total == total
                && string.Equals(c.uuid, valores.GetValueOrDefault("id"), StringComparison.OrdinalIgnoreCase)
                && c.rfcEmisor == valores.GetValueOrDefault("re") && c.rfcReceptor == valores.GetValueOrDefault("rr"));
            bool encontrado = cfdi.uuid != null;

            XElement respuesta = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", soap),
                new XElement(soap + "Body",
                    new XElement(servicio + "ConsultaResponse",
                        new XElement(servicio + "ConsultaResult", new XAttribute(XNamespace.Xmlns + "a", acuse),
                            new XElement(acuse + "CodigoEstatus", encontrado ? "S - Comprobante obtenido satisfactoriamente." : "N - 602: Comprobante no encontrado."),
                            new XElement(acuse + "Estado", encontrado ? cfdi.estado : "No Encontrado")))));
            return Results.Text(respuesta.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
        }
    }
}
