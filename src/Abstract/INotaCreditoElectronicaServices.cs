/*
 * The credit-note counterpart of IFacturaElectronicaServices: builds the XML, optionally signed,
 * submits it with its CreditMemo, and refreshes the returned history record.
 */
using Model.Entities;
using System.Xml.Linq;

namespace Model.Abstract
{
    public interface INotaCreditoElectronicaServices
    {
        string LogErrores { get; set; }
        void Consultar(RegistroHistorial registroHistorial);
        RegistroHistorial Facturar(NotaCreditoElectronica notaCreditoElectronica, CreditMemo creditMemo);
        XDocument BuildXml(NotaCreditoElectronica notaCreditoElectronica, CreditMemo creditMemo, bool includeSign = false);
    }
}
