/*
 * Builds, optionally signs and submits an invoice or debit note, returning a history record that
 * Consultar later refreshes; the example reads null as failure, explained in LogErrores.
 */
using Model.Entities;
using System.Xml.Linq;

namespace Model.Abstract
{
    public interface IFacturaElectronicaServices
    {
        string LogErrores { get; set; }
        bool Consultar(RegistroHistorial registroHistorial);
        RegistroHistorial Facturar(FacturaElectronica facturaElectronica, Invoice invoice, bool isNotaDebito = false);
        XDocument BuildXml(FacturaElectronica facturaElectronica, Invoice invoice, bool includeSign = false, bool isNotaDebito = false);
    }
}
