/*
 * Converts one QuickBooks invoice response into an Invoice. It reads the header fields, then
 * custom data-extension fields matched by name, then the line items. Values go through
 * QBConversorType, and optional references use ?., so an absent template, terms or ship method
 * becomes "". Only getDate catches exceptions; any other failure during the read reaches the
 * caller.
 */
using Interop.QBFC13;
using Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Model.Concrete
{
    public class QBReadInvoice
    {
        
        public static Invoice readInvoiceFromInvoiceRet(IInvoiceRet invoiceRet)
        {
            Invoice invoice = new Invoice();


            invoice.Template = invoiceRet.TemplateRef?.FullName?.GetValue() ?? "";
            invoice.RefNumber = QBConversorType.parseToString(invoiceRet.RefNumber);
            invoice.TxnDate = QBConversorType.parseToDate(invoiceRet.TxnDate);
            invoice.Memo = QBConversorType.parseToString(invoiceRet.Memo);
            invoice.Rfc = "";
            invoice.CustomerRef = QBConversorType.parseToString(invoiceRet.CustomerRef.FullName);
            invoice.TipoCambio = QBConversorType.parseToDouble(invoiceRet.ExchangeRate);
            // A rate of exactly 1 gives "CRC"; any other rate, such as 540.5, gives "USD".
            invoice.Moneda = (invoice.TipoCambio == 1m) ? "CRC" : "USD";
            invoice.Subtotal = QBConversorType.parseToDouble(invoiceRet.Subtotal);
            invoice.Iva = QBConversorType.parseToDouble(invoiceRet.SalesTaxTotal);
            // Total is rebuilt as Subtotal plus Iva, so a subtotal of 1000 with Iva of 130 gives
            // 1130.
            invoice.Total = invoice.Subtotal + invoice.Iva;
            invoice.TxnID = QBConversorType.parseToString(invoiceRet.TxnID);
            invoice.OrdenCompra = QBConversorType.parseToString(invoiceRet.PONumber);
            // FechaOrdenCompra is filled from the invoice DueDate.
            invoice.FechaOrdenCompra = QBConversorType.parseToDate(invoiceRet.DueDate);
            invoice.OrdenVenta = "N/D";
            invoice.PorcentajeIVA = QBConversorType.parseToDouble(invoiceRet.SalesTaxPercentage);
            invoice.Terminos = QBConversorType.parseToString(invoiceRet.TermsRef?.FullName) ?? "";
            invoice.ShipMethod = QBConversorType.parseToString(invoiceRet.ShipMethodRef?.FullName) ?? "";
            


            // With no DataExtRetList, the ?. makes the comparison false and the loop is skipped.
            for (int i = 0; i < invoiceRet.DataExtRetList?.Count; i++)
            {
                string name = invoiceRet.DataExtRetList.GetAt(i).DataExtName.GetValue().ToString();
                string value = invoiceRet.DataExtRetList.GetAt(i).DataExtValue.GetValue().ToString();
                setValue(invoice, name, value);
                
            }
            invoice.Items = getInvoicesItems(invoiceRet.ORInvoiceLineRetList);
                      
            return invoice;
        }

        private static void setValue(Invoice invoice, string name, string value)
        {
            // Names are matched exactly and case-sensitively, and other custom fields are ignored.
            switch (name)
            {
                case "TIPO DE ID":
                    invoice.TipoId = value;
                    break;
                case "MEDIO DE PAGO":
                    invoice.MedioPago = value;
                    break;

                case "FECHA OC":
                    invoice.FechaRecepcion = getDate(value);
                    break;

                case "NO PROVEEDOR":
                    invoice.NoProveedor = value;
                    break;

                case "NO RECIBO":
                    invoice.NoRecibo = value;
                    break;




            }
        }

        /// <summary>
        /// Parses day-month-year text split on '-'. It returns the current time when the text has
        /// fewer than three parts or does not build a valid date.
        /// </summary>
        private static DateTime getDate(string value)
        {
            DateTime date = DateTime.Now;

            try
            {
                string[] fechas = value.Split('-');
                // A value of the form a-b-c becomes day a, month b and year c, and any parts after
                // the third are ignored.
                if (fechas.Length >= 3)
                {
                    string syear = fechas.ElementAt(2);
                    string sday = fechas.ElementAt(0);
                    string smonth = fechas.ElementAt(1);

                    int nyear;
                    int nmonth;
                    int nday;

                    // A part that is not a number leaves 0, and new DateTime then throws for a
                    // year, month or day of 0. The catch logs the error and the current time is
                    // returned.
                    int.TryParse(syear, out nyear);
                    int.TryParse(sday, out nday);
                    int.TryParse(smonth, out nmonth);

                    date = new DateTime(nyear, nmonth, nday);
                }
            }catch (Exception ex)
            {
                Console.WriteLine(string.Format("Error: {0}", ex));
            }
            return date;
        }

        public static List<InvoiceItem> getInvoicesItems(IORInvoiceLineRetList invoiceLineRetList)
        {
            List<InvoiceItem> items = null;
            // A null line list leaves Items null rather than empty.
            if (invoiceLineRetList != null)
            {
                items = new List<InvoiceItem>();
                for (int i = 0; i < invoiceLineRetList.Count; i++)
                {
                    var invoiceLineRet = invoiceLineRetList.GetAt(i);
                    var item = readInvoiceItems(invoiceLineRet);
                    // Lines with no description, a "subtotal" description in any letter case, or a
                    // zero amount are left out.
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

        private static InvoiceItem readInvoiceItems(IORInvoiceLineRet invoiceLineRet)
        {
            InvoiceItem item = new InvoiceItem();
            // An entry without an InvoiceLineRet, such as a group line, yields an item with no
            // fields set, which the filter in getInvoicesItems then checks.
            if (invoiceLineRet != null && invoiceLineRet.InvoiceLineRet != null)
            {
                item.Cantidad = QBConversorType.parseToDouble(invoiceLineRet.InvoiceLineRet.Quantity);
                item.Unidad = QBConversorType.parseToString(invoiceLineRet.InvoiceLineRet.UnitOfMeasure);
                item.Concepto = QBConversorType.parseToString(invoiceLineRet.InvoiceLineRet.Desc);
                item.PrecioUnitario = QBConversorType.parseToDouble(invoiceLineRet.InvoiceLineRet.ORRate?.Rate);
                item.Importe = QBConversorType.parseToDouble(invoiceLineRet.InvoiceLineRet.Amount);
                item.QuickBookID = QBConversorType.parseToString(invoiceLineRet.InvoiceLineRet?.ItemRef?.FullName);
                item.MontoImpuesto = QBConversorType.parseToDouble(invoiceLineRet.InvoiceLineRet?.TaxAmount);
                // SalesTaxCode is read directly with ?? "" rather than through QBConversorType, so
                // an absent code gives "".
                item.SalesTaxCode = invoiceLineRet.InvoiceLineRet?.SalesTaxCodeRef?.FullName?.GetValue() ?? "";
            }
            return item;
        }
    }

}
