/*
 * Converts one QuickBooks credit memo response into a CreditMemo. It reads the header fields
 * first, then custom data-extension fields by name, then the line items. Most values go through
 * QBConversorType. Optional references are read with ?., so an absent customer, terms or ship
 * method reference passes null to the conversion. Any exception during the read is written to the
 * console and the partly filled CreditMemo is still returned, with the fields after the failing
 * one left at their defaults.
 */
using Interop.QBFC13;
using Model.Entities;
using System;
using System.Collections.Generic;

namespace Model.Concrete
{
    public class QBReadCreditMemo
    {


        public static CreditMemo readCreditMemoFromCreditMemoRet(ICreditMemoRet creditMemoRet)
        {
            // Created before the try, so a failed read still returns an object rather than null.
            CreditMemo creditMemo = new CreditMemo();
            try
            {

                creditMemo.RefNumber = QBConversorType.parseToString(creditMemoRet.RefNumber);
                creditMemo.Memo = QBConversorType.parseToString(creditMemoRet.Memo);
                creditMemo.TxnDate = QBConversorType.parseToDate(creditMemoRet.TxnDate);
                creditMemo.Total = QBConversorType.parseToDouble(creditMemoRet.TotalAmount);
                creditMemo.Subtotal = QBConversorType.parseToDouble(creditMemoRet.Subtotal);
                creditMemo.Iva = QBConversorType.parseToDouble(creditMemoRet.SalesTaxTotal);
                creditMemo.CustomerRef = QBConversorType.parseToString(creditMemoRet.CustomerRef?.FullName);
                creditMemo.OrdenCompra = QBConversorType.parseToString(creditMemoRet.PONumber);
                creditMemo.TipoCambio = QBConversorType.parseToDouble(creditMemoRet.ExchangeRate);
                // Currency comes from the exchange rate. A rate of exactly 1 gives "CRC"; any
                // other value, such as 540.5, gives "USD".
                creditMemo.Moneda = (creditMemo.TipoCambio == 1m) ? "CRC" : "USD";
                creditMemo.OrdenVenta = "N/D";
                creditMemo.TxnID = QBConversorType.parseToString(creditMemoRet.TxnID);
                creditMemo.Terminos = QBConversorType.parseToString(creditMemoRet.TermsRef?.FullName) ?? "";
                creditMemo.ShipMethod = QBConversorType.parseToString(creditMemoRet.ShipMethodRef?.FullName) ?? "";

                // When DataExtRetList is null, the ?. makes the comparison false, so the loop does
                // not run.
                for (int i = 0; i < creditMemoRet.DataExtRetList?.Count; i++)
                {
                    string name = creditMemoRet.DataExtRetList.GetAt(i).DataExtName.GetValue().ToString();
                    string value = creditMemoRet.DataExtRetList.GetAt(i).DataExtValue.GetValue().ToString();
                    // Each custom field is matched by its exact name, and names not listed in
                    // setValue are ignored.
                    setValue(creditMemo, name, value);
                }
                decimal descuentos = 0;
                creditMemo.Items = getCreditMemoItems(creditMemoRet.ORCreditMemoLineRetList, ref descuentos);
                creditMemo.Descuento = descuentos;

            }catch(Exception ex)
            {
                Console.WriteLine("Leer CreditMemo : " + ex.ToString());
            }
            return creditMemo;
        }

        private static void setValue(CreditMemo creditMemo, string name, string value)
        {
            // The switch compares names case-sensitively, so "Tipo de ID" would not match "TIPO DE
            // ID".
            switch (name)
            {
                case "TIPO DE ID":
                    creditMemo.TipoId = value;
                    break;
                case "MEDIO DE PAGO":
                    creditMemo.MedioPago = value;
                    break;

                case "FECHA OC":
                    // When the value does not parse as a date, FechaRecepcion falls back to the
                    // current time rather than failing.
                    DateTime fecha = DateTime.Now;
                    if (DateTime.TryParse(value, out DateTime leida))
                        fecha = leida;
                    creditMemo.FechaRecepcion = fecha;
                    break;

                case "NO PROVEEDOR":
                    creditMemo.NoProveedor = value;
                    break;

                case "NO RECIBO":
                    creditMemo.NoRecibo = value;
                    break;




            }
        }

        private static List<InvoiceItem> getCreditMemoItems(IORCreditMemoLineRetList oRCreditMemoLineRetList, ref decimal descuentos)
        {
            List<InvoiceItem> items = null;
            // A null line list leaves Items null, not an empty list.
            if (oRCreditMemoLineRetList != null)
            {
                
                items = new List<InvoiceItem>();
                for (int i = 0; i < oRCreditMemoLineRetList.Count; i++)
                {
                    var creditMemoLineRet = oRCreditMemoLineRetList.GetAt(i);
                    var item = readCreditMemoItem(creditMemoLineRet);
                    // Three kinds of line are dropped: those with no description, those described
                    // "subtotal" in any letter case, and those with a zero amount. For example, a
                    // line described "Subtotal" with amount 500 is skipped.
                    if (!isEmptyOrSubtotal(item.Concepto) && item.Importe != 0)
                        items.Add(item);
                }
            }
            return items;
        }

        private static bool isEmptyOrSubtotal(string concepto)
        {
            return String.IsNullOrEmpty(concepto) || concepto.ToLower().Equals("subtotal");
        }

        private static InvoiceItem readCreditMemoItem(IORCreditMemoLineRet creditMemoLineRet)
        {
            InvoiceItem item = new InvoiceItem();
            // When the entry holds no CreditMemoLineRet, ?. passes null to every conversion below.
            // The line is then kept or dropped according to what those conversions return for
            // null.
            item.Cantidad = QBConversorType.parseToDouble(creditMemoLineRet.CreditMemoLineRet?.Quantity);
            item.Unidad = QBConversorType.parseToString(creditMemoLineRet.CreditMemoLineRet?.UnitOfMeasure);
            item.Concepto = QBConversorType.parseToString(creditMemoLineRet.CreditMemoLineRet?.Desc);
            item.PrecioUnitario = QBConversorType.parseToDouble(creditMemoLineRet.CreditMemoLineRet?.ORRate?.Rate);
            item.Importe = QBConversorType.parseToDouble(creditMemoLineRet.CreditMemoLineRet?.Amount);
            item.QuickBookID = QBConversorType.parseToString(creditMemoLineRet.CreditMemoLineRet?.ItemRef?.FullName);
            item.MontoImpuesto = QBConversorType.parseToDouble(creditMemoLineRet.CreditMemoLineRet?.TaxAmount);
            item.SalesTaxCode = QBConversorType.parseToString(creditMemoLineRet.CreditMemoLineRet?.SalesTaxCodeRef?.FullName);
                 
            return item;
        }
    }
}
