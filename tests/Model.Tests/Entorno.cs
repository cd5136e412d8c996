/*
 * Holds the fixtures the test classes share. Static fields start one HaciendaStandIn server, write
 * a certificate it issued, and set the settings the library reads. Factory methods build the
 * company row, the services and consistent sample documents. Tests in the assembly run one at a
 * time because they share these settings, the database file and the server's state.
 */
using Hacienda;
using Model.Concrete;
using Model.Entities;
using Model.Services;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Model.Tests
{
    /// <summary>
    /// What the tests share: a Hacienda stand-in on a free port, the taxpayer's certificate that it
    /// issued, a SQLite file, and the settings that point the library at them.
    /// </summary>
    public static class Entorno
    {
        /// <summary>
        /// The server is created with this user and Clave, so a company row saved with another
        /// apiClave gets its token refused.
        /// </summary>
        public const string Usuario = "cpf-01-0101-0101@stag.comprobanteselectronicos.go.cr";
        public const string Clave = "clave-api";
        public const string Pin = "1234";
        /// <summary>
        /// CreateTempSubdirectory makes a new, empty folder each run, so the certificate and
        /// database files start from nothing.
        /// </summary>
        public static readonly string Carpeta = Directory.CreateTempSubdirectory("model-tests").FullName;
        public static readonly string Certificado = Path.Combine(Carpeta, "firma.p12");
        /// <summary>
        /// Static field initializers run in text order, so Carpeta and Certificado already hold
        /// their paths when iniciar uses them.
        /// </summary>
        public static readonly HaciendaStandIn Hacienda = iniciar();

        private static HaciendaStandIn iniciar()
        {
            // The certificate file is written before the server starts. It is protected with Pin,
            // which GuardarEmpresa stores as the row's certificate password by default.
            HaciendaStandIn.EmitirCertificado(Certificado, Pin);
            // Port 0 lets the server take a free port. The URL it reports is what the settings
            // receive.
            HaciendaStandIn hacienda = new HaciendaStandIn(0, Usuario, Clave);
            ConfigurationManager.AppSettings.Set("UrlFacturacion", hacienda.Url);
            ConfigurationManager.AppSettings.Set("UrlToken", hacienda.Url + "token");
            // The database file lives in the same temporary folder, so each run starts with a
            // fresh SQLite file.
            ConfigurationManager.AppSettings.Set("CadenaConexion", "Data Source=" + Path.Combine(Carpeta, "facturacion.db"));
            return hacienda;
        }

        /// <summary>Makes the database hold one company row, with these API credentials.</summary>
        public static Empresa GuardarEmpresa(string apiClave = Clave, string pin = Pin)
        {
            // Reading Hacienda forces the static setup to have run. In a class without a static
            // constructor, calling a static method alone does not guarantee that field
            // initializers have run. Without this read, EFDbContext could open before
            // CadenaConexion is set.
            _ = Hacienda;
            using (var db = new EFDbContext())
            {
                // Both tables are emptied first, so each test starts with exactly one company and
                // no history. The Single and Empty checks in HaciendaTests rely on this.
                db.Empresas.RemoveRange(db.Empresas);
                db.HistorialFactura.RemoveRange(db.HistorialFactura);
                // The starting numbers 7 and 3 show which counter a document advances. An invoice
                // or debit note moves the first to 8, and a credit note moves the second to 4.
                var empresa = new Empresa { ApiUsuario = Usuario, ApiClave = apiClave, RutaCertificado = Certificado, PasswordCertificado = pin, NumeroComprobanteActual = 7, NumeroComprobanteActualCreditMemo = 3 };
                db.Empresas.Add(empresa);
                db.SaveChanges();
                return empresa;
            }
        }

        /// <summary>The services as a program creates them, with the library's own repositories.</summary>
        public static FacturaElectronicaServices FacturaServices()
        {
            // New repositories and services are made on every call. A test that reads LogErrores
            // afterwards must keep the same instance it called.
            return new FacturaElectronicaServices(new EFEmpresaCRRepository(), new SettingsConfiguracionRepository());
        }

        public static NotaCreditoElectronicaServices NotaServices()
        {
            return new NotaCreditoElectronicaServices(new EFEmpresaCRRepository(), new SettingsConfiguracionRepository());
        }

        /// <summary>A 50-character key that holds its 20-character consecutive number.</summary>
        public static string ClaveDocumento(string consecutivo)
        {
            // The parts are 3 + 6 + 12 + 20 + 1 + 8 = 50 characters. The date part is today's
            // date, not FechaEmision, so the key changes with the day the tests run.
            return "506" + DateTime.Now.ToString("ddMMyy") + "003101123456" + consecutivo + "1" + "12345678";
        }

        /// <summary>
        /// The amounts agree with each other: 2 units at 250 make 500, 13% tax is 65, and 565 is
        /// both the line total and TotalComprobante.
        /// </summary>
        public static FacturaElectronica Factura(string receptor = "Comercial Uno S.A.")
        {
            // Seventeen fixed digits plus Random.Next(100, 999), a number from 100 to 998, make
            // the 20-character consecutive. Documents built in one run therefore seldom share a
            // key.
            string consecutivo = "00100001010000000" + Random.Shared.Next(100, 999);
            return new FacturaElectronica
            {
                Clave = ClaveDocumento(consecutivo),
                NumeroConsecutivo = consecutivo,
                FechaEmision = new DateTime(2026, 12, 14, 10, 30, 0),
                Emisor = new FacturaElectronicaEmisor
                {
                    Nombre = "Emisora S.A.",
                    Identificacion = new IdentificacionType { Tipo = "02", Numero = "3101123456" },
                    Ubicacion = new UbicacionType { Provincia = "1", Canton = "01", Distrito = "01", Barrio = "01", OtrasSenas = "Frente al parque" },
                    Telefono = new TelefonoType { CodigoPais = "506", NumTelefono = "22223333" },
                    CorreoElectronico = "facturas@emisora.cr"
                },
                Receptor = new FacturaElectronicaReceptor
                {
                    Nombre = receptor,
                    Identificacion = new IdentificacionType { Tipo = "02", Numero = "3101654321" },
                    Ubicacion = new UbicacionType { Provincia = "4", Canton = "02", Distrito = "03" },
                    CorreoElectronico = "compras@cliente.cr"
                },
                CondicionVenta = "01",
                MedioPago = "04",
                DetalleServicio = new List<FacturaElectronicaLineaDetalle>
                {
                    new FacturaElectronicaLineaDetalle { NumeroLinea = 1, Codigo = new CodigoType { Tipo = 4, Codigo = 1001 }, Cantidad = 2, UnidadMedida = "Unid", Detalle = "Tornillo", PrecioUnitario = 250, MontoTotal = 500, SubTotal = 500, Impuesto = new ImpuestoType { Codigo = 1, Tarifa = 13, Monto = 65 }, MontoTotalLinea = 565 }
                },
                ResumenFactura = new FacturaElectronicaResumenFactura { CodigoMoneda = "CRC", TipoCambio = 1, TotalMercanciasGravadas = 500, TotalGravado = 500, TotalVenta = 500, TotalVentaNeta = 500, TotalImpuesto = 65, TotalComprobante = 565 },
                Otros = new Otros { OtroTexto = "Orden 4500012345" }
            };
        }

        public static NotaCreditoElectronica NotaCredito()
        {
            // The note reuses the invoice's key, consecutive, date and party objects. Its one line
            // returns 1 unit at 250, and 282.5 is 250 plus 32.5 tax.
            FacturaElectronica f = Factura();
            FacturaElectronicaLineaDetalle l = f.DetalleServicio[0];
            return new NotaCreditoElectronica
            {
                Clave = f.Clave,
                NumeroConsecutivo = f.NumeroConsecutivo,
                FechaEmision = f.FechaEmision,
                Emisor = new NotaCreditoElectronicaEmisor { Nombre = f.Emisor.Nombre, Identificacion = f.Emisor.Identificacion, Ubicacion = f.Emisor.Ubicacion, Telefono = f.Emisor.Telefono, CorreoElectronico = f.Emisor.CorreoElectronico },
                Receptor = new NotaCreditoElectronicaReceptor { Nombre = f.Receptor.Nombre, Identificacion = f.Receptor.Identificacion, Ubicacion = f.Receptor.Ubicacion },
                CondicionVenta = "01",
                DetalleServicio = new List<NotaCreditoElectronicaDetalleServicioLineaDetalle>
                {
                    new NotaCreditoElectronicaDetalleServicioLineaDetalle { NumeroLinea = 1, Cantidad = 1, UnidadMedida = "Unid", Detalle = "Devolución", PrecioUnitario = 250, MontoTotal = 250, SubTotal = 250, Impuesto = l.Impuesto, MontoTotalLinea = 282.5m }
                },
                ResumenFactura = new NotaCreditoElectronicaResumenFactura { CodigoMoneda = "CRC", TotalMercanciasGravadas = 250, TotalGravado = 250, TotalVenta = 250, TotalVentaNeta = 250, TotalImpuesto = 32.5m, TotalComprobante = 282.5m }
            };
        }

        /// <summary>
        /// The Total of 565 matches the sample invoice, and CreditMemo below matches the note's
        /// 282.5.
        /// </summary>
        public static Invoice Invoice()
        {
            return new Invoice { TxnID = "1A-100", RefNumber = "1001", CustomerRef = "Comercial Uno S.A.", Moneda = "CRC", Total = 565, Items = new List<InvoiceItem> { new InvoiceItem() } };
        }

        public static CreditMemo CreditMemo()
        {
            return new CreditMemo { TxnID = "2B-200", RefNumber = "NC-12", CustomerRef = "Comercial Uno S.A.", Moneda = "CRC", Total = 282.5m, Items = new List<InvoiceItem> { new InvoiceItem() } };
        }
    }
}
