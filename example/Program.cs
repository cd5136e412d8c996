// An example of a program that uses the Model library: it reads today's invoices from QuickBooks,
// issues the first one to Hacienda and asks its status. It runs against the stand-ins: start the
// Hacienda stand-in first, as the README says.
using Interop.QBFC13;
using Model.Concrete;
using Model.Entities;
using Model.Services;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Example
{
    /// <summary>
    /// Runs once from top to bottom; each step needs the one before it, and a missing company row
    /// or invoice ends it with an exception from First.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Written as the issuer's identification and, zero-padded to 12 characters, inside the
        /// key: "3101123456" becomes "003101123456".
        /// </summary>
        private const string Cedula = "3101123456";

        public static void Main()
        {
            var settings = ConfigurationManager.AppSettings;

            // QuickBooks' open company, in the stand-in: a customer and an invoice of today.
            CompanyFile company = QuickBooksDesktop.OpenCompanyFile;
            // The customer's FullName is the same text the invoice's CustomerRef carries, which
            // the customer lookup below is given.
            company.Customers.Add(new CustomerRet { FullName = new QBString("Comercial Uno S.A."), Email = new QBString("compras@uno.cr") });
            // Dated today so the date query below finds it; its one line, 4 at 250, gives the 1000
            // subtotal and the 130 tax.
            company.Invoices.Add(new InvoiceRet
            {
                TxnID = new QBString("1A-1001"), RefNumber = new QBString("1001"), TxnDate = new QBDate(DateTime.Today),
                CustomerRef = new QBBaseRef("Comercial Uno S.A."), ExchangeRate = new QBDouble(1), Subtotal = new QBDouble(1000), SalesTaxTotal = new QBDouble(130),
                ORInvoiceLineRetList = new ORInvoiceLineRetList
                {
                    new ORInvoiceLineRet { InvoiceLineRet = new TxnLineRet { Desc = new QBString("Tornillo"), Quantity = new QBDouble(4), ORRate = new ORRate(250), Amount = new QBDouble(1000), TaxAmount = new QBDouble(130) } }
                }
            });

            // The company row: the reception API's user and the signing certificate with its PIN.
            using (var db = new EFDbContext())
            {
                // Seeds the row only when the table is empty, so after the first run changed
                // settings no longer reach the stored credentials or counters.
                if (!db.Empresas.Any())
                {
                    db.Empresas.Add(new Empresa { ApiUsuario = settings["ApiUsuario"], ApiClave = settings["ApiClave"], RutaCertificado = settings["Certificado"], PasswordCertificado = settings["Pin"], NumeroComprobanteActual = 1, NumeroComprobanteActualCreditMemo = 1 });
                    // Saved before the context is disposed, because the repository below reads
                    // through a context of its own.
                    db.SaveChanges();
                }
            }
            Empresa empresa = new EFEmpresaCRRepository().Empresas.First();

            // First throws when no invoice of today comes back.
            Invoice invoice = new QBInvoiceRepository().InvoicesByDate(DateTime.Today, DateTime.Today).First();
            Customer customer = new QBCustomerRepository().getCustomerBy(invoice.CustomerRef);
            // The stored counter, 1 on a fresh database, becomes the consecutive number.
            FacturaElectronica factura = crearFactura(invoice, customer, empresa.NumeroComprobanteActual);

            // Gets its own company repository and the settings-based configuration, which supplies
            // the reception address.
            var services = new FacturaElectronicaServices(new EFEmpresaCRRepository(), new SettingsConfiguracionRepository());
            RegistroHistorial registro = services.Facturar(factura, invoice);
            // A null record means the submission failed, and LogErrores holds the reason.
            if (registro == null)
            {
                Console.WriteLine("No se pudo facturar: " + services.LogErrores);
                return;
            }
            Console.WriteLine("Factura {0}, clave {1}: {2}", invoice.RefNumber, registro.Clave, registro.EstadoFactura);

            // Asks the reception API again about the same record; the next line reads the state
            // from it.
            services.Consultar(registro);
            Console.WriteLine("Consulta: {0} ({1})", registro.EstadoFactura, registro.EstatusFactura);
        }

        /// <summary>
        /// The invoice's electronic document: the consecutive number comes from the company's
        /// counter, and the key (clave) holds it.
        /// </summary>
        private static FacturaElectronica crearFactura(Invoice invoice, Customer customer, int numero)
        {
            // 8 + 2 + 10 characters: counter 1 gives "00100001010000000001", 20 characters in all.
            string consecutivo = "00100001" + "01" + numero.ToString("D10");
            // The Select index numbers lines from 1; tax is fixed at code 1 and 13 percent, and a
            // line of 1000 with 130 tax totals 1130.
            var lineas = invoice.Items.Select((item, i) => new FacturaElectronicaLineaDetalle
            {
                NumeroLinea = i + 1, Cantidad = item.Cantidad, UnidadMedida = "Unid", Detalle = item.Concepto, PrecioUnitario = item.PrecioUnitario,
                MontoTotal = item.Importe, SubTotal = item.Importe, Impuesto = new ImpuestoType { Codigo = 1, Tarifa = 13, Monto = item.MontoImpuesto },
                MontoTotalLinea = item.Importe + item.MontoImpuesto
            }).ToList();
            // The key is 3 + 6 + 12 + 20 + 1 + 8 = 50 characters, and its random eight digits
            // change between runs even for the same invoice. The receptor's identification is
            // fixed rather than taken from the customer, and the whole subtotal is reported as
            // taxed goods.
            return new FacturaElectronica
            {
                Clave = "506" + DateTime.Today.ToString("ddMMyy") + Cedula.PadLeft(12, '0') + consecutivo + "1" + Random.Shared.Next(10000000, 99999999),
                NumeroConsecutivo = consecutivo,
                FechaEmision = DateTime.Now,
                Emisor = new FacturaElectronicaEmisor
                {
                    Nombre = "Emisora S.A.",
                    Identificacion = new IdentificacionType { Tipo = "02", Numero = Cedula },
                    Ubicacion = new UbicacionType { Provincia = "1", Canton = "01", Distrito = "01", Barrio = "01", OtrasSenas = "San José centro" },
                    Telefono = new TelefonoType { CodigoPais = "506", NumTelefono = "22223333" },
                    CorreoElectronico = "facturas@emisora.cr"
                },
                Receptor = new FacturaElectronicaReceptor
                {
                    Nombre = customer.Nombre,
                    Identificacion = new IdentificacionType { Tipo = "02", Numero = "3101654321" },
                    Ubicacion = new UbicacionType { Provincia = "1", Canton = "01", Distrito = "01" },
                    CorreoElectronico = customer.CorreoElectronico
                },
                CondicionVenta = "01",
                MedioPago = "01",
                DetalleServicio = lineas,
                ResumenFactura = new FacturaElectronicaResumenFactura
                {
                    CodigoMoneda = invoice.Moneda, TipoCambio = invoice.TipoCambio, TotalMercanciasGravadas = invoice.Subtotal, TotalGravado = invoice.Subtotal,
                    TotalVenta = invoice.Subtotal, TotalVentaNeta = invoice.Subtotal, TotalImpuesto = invoice.Iva, TotalComprobante = invoice.Total
                }
            };
        }
    }
}
