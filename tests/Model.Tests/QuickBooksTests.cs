/*
 * Fills the open company file of QuickBooksDesktop with invoices, credit memos and customers built
 * from the QBFC13 value types. It reads them back through the QB repositories to check date
 * ranges, currency choice, totals, custom fields and which lines become items. The company object
 * is static and shared, so each test clears its own list before adding rows.
 */
using Interop.QBFC13;
using Model.Concrete;
using Model.Entities;
using System;
using System.Linq;
using Xunit;

namespace Model.Tests
{
    /// <summary>
    /// Reads through QBFactorySession's shared session from the QuickBooks stand-in's open company.
    /// </summary>
    public class QuickBooksTests
    {
        /// <summary>
        /// The company is captured once. Tests change its lists in place, and the repositories read
        /// those lists through the shared session.
        /// </summary>
        private static readonly CompanyFile company = QuickBooksDesktop.OpenCompanyFile;

        private static QBString S(string value) { return new QBString(value); }
        private static QBDouble D(double value) { return new QBDouble(value); }
        /// <summary>
        /// Every date falls in 2026, so the helpers need only a month and a day.
        /// </summary>
        private static QBDate F(int month, int day) { return new QBDate(new DateTime(2026, month, day)); }

        private static TxnLineRet linea(string descripcion, double monto)
        {
            // The rate is half the amount because Quantity is 2, and tax is 13% of the amount. A
            // null description leaves Desc unset, and the item reference then ends right after the
            // colon.
            return new TxnLineRet { Desc = descripcion == null ? null : S(descripcion), Amount = D(monto), Quantity = D(2), ORRate = new ORRate(monto / 2), TaxAmount = D(monto * 0.13), ItemRef = new QBBaseRef("Ferreteria:" + descripcion), SalesTaxCodeRef = new QBBaseRef("IVA") };
        }

        /// <summary>
        /// The last field repeats the first name in lower case with another value. TipoId is
        /// expected to stay 02, so that duplicate is not taken. FECHA OC is read day first, giving
        /// 25 December.
        /// </summary>
        private static DataExtRetList camposPropios()
        {
            return new DataExtRetList
            {
                new DataExtRet("TIPO DE ID", "02"), new DataExtRet("MEDIO DE PAGO", "04"), new DataExtRet("FECHA OC", "25-12-2026"),
                new DataExtRet("NO PROVEEDOR", "P-77"), new DataExtRet("NO RECIBO", "R-9"), new DataExtRet("tipo de id", "99")
            };
        }

        private static InvoiceRet factura(string numero, QBDate fecha, double tipoCambio, double subtotal, DataExtRetList campos = null)
        {
            // Of the five lines, only the first is expected to become an item. The lines named
            // SubTotal, without a description, with a zero amount, or with no line at all are
            // dropped.
            return new InvoiceRet
            {
                TxnID = S("TX-" + numero), RefNumber = S(numero), TxnDate = fecha, DueDate = fecha, CustomerRef = new QBBaseRef("Comercial Uno S.A."),
                ExchangeRate = D(tipoCambio), Subtotal = D(subtotal), SalesTaxTotal = D(subtotal * 0.13), SalesTaxPercentage = D(13), TermsRef = new QBBaseRef("Neto 30"),
                DataExtRetList = campos,
                ORInvoiceLineRetList = new ORInvoiceLineRetList
                {
                    new ORInvoiceLineRet { InvoiceLineRet = linea("Tornillo", subtotal) }, new ORInvoiceLineRet { InvoiceLineRet = linea("SubTotal", subtotal) },
                    new ORInvoiceLineRet { InvoiceLineRet = linea(null, 10) }, new ORInvoiceLineRet { InvoiceLineRet = linea("Regalo", 0) }, new ORInvoiceLineRet()
                }
            };
        }

        private static CreditMemoRet notaCredito(string numero, QBDate fecha, double tipoCambio)
        {
            return new CreditMemoRet
            {
                TxnID = S("NC-" + numero), RefNumber = S(numero), TxnDate = fecha, CustomerRef = new QBBaseRef("Comercial Uno S.A."), ExchangeRate = D(tipoCambio),
                Subtotal = D(100), SalesTaxTotal = D(13), TotalAmount = D(113), DataExtRetList = camposPropios(),
                ORCreditMemoLineRetList = new ORCreditMemoLineRetList
                {
                    new ORCreditMemoLineRet { CreditMemoLineRet = linea("Devolución", 100) }, new ORCreditMemoLineRet { CreditMemoLineRet = linea("subtotal", 100) },
                    new ORCreditMemoLineRet { CreditMemoLineRet = linea("Ajuste", 0) }
                }
            };
        }

        [Fact]
        public void InvoicesByDate_LeeLasFacturasDelRangoConSusReglas()
        {
            company.Invoices.Clear();
            // 1001 and 1002 fall on the range ends, 0999 one day before and 1003 one day after, so
            // both bounds are expected to be inclusive.
            company.Invoices.Add(factura("1001", F(12, 1), 1, 1000, camposPropios()));
            company.Invoices.Add(factura("1002", F(12, 10), 510.5, 200));
            company.Invoices.Add(factura("0999", F(11, 30), 1, 50));
            company.Invoices.Add(factura("1003", F(12, 11), 1, 70));
            var repository = new QBInvoiceRepository();

            var invoices = repository.InvoicesByDate(new DateTime(2026, 12, 1), new DateTime(2026, 12, 10)).ToList();

            Assert.Equal(new[] { "1001", "1002" }, invoices.Select(i => i.RefNumber));
            Invoice primera = invoices[0];
            // Total is subtotal plus tax: 1000 + 130 = 1130. An exchange rate of 1 gives CRC,
            // while 510.5 gives USD with a total of 200 + 26 = 226.
            Assert.Equal(("CRC", 1130m, 130m), (primera.Moneda, primera.Total, primera.Iva));
            Assert.Equal(("02", "04", "P-77", "R-9"), (primera.TipoId, primera.MedioPago, primera.NoProveedor, primera.NoRecibo));
            Assert.Equal(new DateTime(2026, 12, 25), primera.FechaRecepcion);
            InvoiceItem item = Assert.Single(primera.Items);
            // PrecioUnitario is the line rate, 1000 / 2 = 500.
            Assert.Equal(("Tornillo", 1000m, 500m, "IVA"), (item.Concepto, item.Importe, item.PrecioUnitario, item.SalesTaxCode));
            Assert.Equal(("USD", 510.5m, 226m), (invoices[1].Moneda, invoices[1].TipoCambio, invoices[1].Total));

            // A range with no documents gives an empty sequence, not null.
            Assert.Empty(repository.InvoicesByDate(new DateTime(2027, 1, 1), new DateTime(2027, 1, 31)));
        }

        [Fact]
        public void CreditMemoByDate_LeeLasNotasDelRangoConSusReglas()
        {
            company.CreditMemos.Clear();
            // NC-1 and NC-2 sit on the range ends and NC-3 outside it. The rate of 505 again gives
            // USD.
            company.CreditMemos.Add(notaCredito("NC-1", F(12, 3), 1));
            company.CreditMemos.Add(notaCredito("NC-2", F(12, 4), 505));
            company.CreditMemos.Add(notaCredito("NC-3", F(12, 20), 1));

            var memos = new QBCreditMemoRepository().CreditMemoByDate(new DateTime(2026, 12, 3), new DateTime(2026, 12, 4)).ToList();

            Assert.Equal(new[] { "NC-1", "NC-2" }, memos.Select(m => m.RefNumber));
            Assert.Equal(("CRC", 113m, "02", "R-9"), (memos[0].Moneda, memos[0].Total, memos[0].TipoId, memos[0].NoRecibo));
            Assert.Equal("USD", memos[1].Moneda);
            // Only the first line remains. The lowercase subtotal line is dropped too, so the
            // subtotal name check ignores case.
            Assert.Equal("Devolución", Assert.Single(memos[0].Items).Concepto);
        }

        [Fact]
        public void Customers_ListaTodosYGetCustomerByBuscaPorNombre()
        {
            company.Customers.Clear();
            company.Customers.Add(new CustomerRet { FullName = S("Comercial Uno S.A."), AltPhone = S("22223333"), Email = S("compras@uno.cr"), AccountNumber = S("C-1"), CustomerTypeRef = new QBBaseRef("Mayorista") });
            // The hyphenated phone is expected to read as 0, and the missing account and type as
            // empty strings.
            company.Customers.Add(new CustomerRet { FullName = S("Ferretería Dos"), AltPhone = S("2222-4444") });
            company.Customers.Add(new CustomerRet { FullName = S("Uno Más Ltda") });
            var repository = new QBCustomerRepository();

            Assert.Equal(new[] { "Comercial Uno S.A.", "Ferretería Dos", "Uno Más Ltda" }, repository.Customers.Select(c => c.Nombre));
            // The three lookups fit a case-insensitive match on the end of the full name. "uno
            // s.a." and "Dos" end their customers' names, while "Uno Más" only begins one and gets
            // null.
            Customer uno = repository.getCustomerBy("uno s.a.");
            Assert.Equal(("Comercial Uno S.A.", 22223333, "compras@uno.cr", "C-1", "Mayorista"), (uno.Nombre, uno.NumTelefono, uno.CorreoElectronico, uno.AccountNo, uno.CustomerType));
            Customer dos = repository.getCustomerBy("Dos");
            Assert.Equal((0, "", ""), (dos.NumTelefono, dos.AccountNo, dos.CustomerType));
            Assert.Null(repository.getCustomerBy("Uno Más"));
        }
    }
}
