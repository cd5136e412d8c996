/*
 * Runs whole issue and query calls of the two service classes against the HaciendaStandIn server.
 * It checks both the returned RegistroHistorial and what was saved. Each test first resets the
 * company row with Entorno.GuardarEmpresa. guardado then reads the company and the history back in
 * a fresh context, so the checks see the database rather than objects the services hold.
 */
using Model.Concrete;
using Model.Entities;
using Model.Services;
using System.Linq;
using Xunit;

namespace Model.Tests
{
    /// <summary>
    /// Issues and asks about documents through the Hacienda stand-in, with the library's own
    /// repositories, as a program joins them.
    /// </summary>
    public class HaciendaTests
    {
        private static (Empresa empresa, RegistroHistorial[] historial) guardado()
        {
            using (var db = new EFDbContext())
            {
                // Single throws unless exactly one company row exists. ToArray loads the history
                // before the context is disposed.
                return (db.Empresas.Single(), db.HistorialFactura.ToArray());
            }
        }

        [Fact]
        public void Facturar_FirmaEnviaYGuardaElRegistroAvanzandoElConsecutivo()
        {
            Entorno.GuardarEmpresa();
            FacturaElectronica factura = Entorno.Factura();

            // Facturar is expected to sign, send, record the accepted response and save one
            // history row. It moves NumeroComprobanteActual from 7 to 8 while the credit memo
            // counter stays at 3.
            RegistroHistorial registro = Entorno.FacturaServices().Facturar(factura, Entorno.Invoice());

            Assert.Equal(("aceptado", "Accepted", RegistroHistorial.TIPO_DOC_FACTURA), (registro.EstadoFactura, registro.EstatusFactura, registro.TipoDocumento));
            Assert.Contains("<FacturaElectronica", registro.FacturaXml);
            Assert.Contains(factura.Clave, registro.RespuestaXml);
            // The JSON sent carries the receiver's identification type and number taken from the
            // invoice.
            Assert.Contains("\"receptor\":{\"tipoIdentificacion\":\"02\",\"numeroIdentificacion\":\"3101654321\"}", registro.JsonEnvio);
            var (empresa, historial) = guardado();
            Assert.Equal((8, 3), (empresa.NumeroComprobanteActual, empresa.NumeroComprobanteActualCreditMemo));
            Assert.Equal(factura.Clave, Assert.Single(historial).Clave);
        }

        [Fact]
        public void Facturar_ConUnaClaveQueNoTiene50Caracteres_NoEnviaNiGuarda()
        {
            Entorno.GuardarEmpresa();
            FacturaElectronica factura = Entorno.Factura();
            // Dropping the first character leaves 49 characters, which must stop Facturar before
            // sending. It returns null, logs the message as quoted, keeps the counter at 7 and
            // saves no history.
            factura.Clave = factura.Clave.Substring(1);
            var services = Entorno.FacturaServices();

            Assert.Null(services.Facturar(factura, Entorno.Invoice()));

            Assert.Contains("Error al general la clave", services.LogErrores);
            var (empresa, historial) = guardado();
            Assert.Equal(7, empresa.NumeroComprobanteActual);
            Assert.Empty(historial);
        }

        [Fact]
        public void Facturar_ComoNotaDeDebito_EnviaLaNotaDeDebito()
        {
            Entorno.GuardarEmpresa();

            // The third argument sends the same invoice data as a debit note. It advances the
            // invoice counter too, which reaches 8.
            RegistroHistorial registro = Entorno.FacturaServices().Facturar(Entorno.Factura(), Entorno.Invoice(), true);

            Assert.Equal(("aceptado", RegistroHistorial.TIPO_DOC_NOTADEBITO), (registro.EstadoFactura, registro.TipoDocumento));
            Assert.StartsWith("<NotaDebitoElectronica", registro.FacturaXml);
            Assert.Equal(8, guardado().empresa.NumeroComprobanteActual);
        }

        [Fact]
        public void FacturarNotaCredito_EnviaSinReceptorYAvanzaSoloSuConsecutivo()
        {
            Entorno.GuardarEmpresa();

            // A credit note is expected to send no receptor in its JSON and to record an empty
            // MedioPago. It moves only the credit memo counter, from 3 to 4.
            RegistroHistorial registro = Entorno.NotaServices().Facturar(Entorno.NotaCredito(), Entorno.CreditMemo());

            Assert.Equal(("aceptado", RegistroHistorial.TIPO_DOC_NOTACREDITO, ""), (registro.EstadoFactura, registro.TipoDocumento, registro.MedioPago));
            Assert.DoesNotContain("receptor", registro.JsonEnvio);
            var (empresa, historial) = guardado();
            Assert.Equal((7, 4), (empresa.NumeroComprobanteActual, empresa.NumeroComprobanteActualCreditMemo));
            Assert.Single(historial);
        }

        [Fact]
        public void Consultar_PoneElEstadoYElCodigoDeLaRespuestaEnElRegistro()
        {
            Entorno.GuardarEmpresa();
            string clave = Entorno.FacturaServices().Facturar(Entorno.Factura(), Entorno.Invoice()).Clave;
            string claveNota = Entorno.NotaServices().Facturar(Entorno.NotaCredito(), Entorno.CreditMemo()).Clave;
            // These fresh records carry only the key, so any state and status they end up with
            // were written by Consultar from the server's answer.
            var registro = new RegistroHistorial { Clave = clave };
            var registroNota = new RegistroHistorial { Clave = claveNota };
            // This key was never sent. Consultar still returns true and writes the error text and
            // the NotFound status into the record.
            var desconocido = new RegistroHistorial { Clave = Entorno.ClaveDocumento("00100001010000000000") };
            // While Procesando is true, the document sent is expected to be reported later as
            // procesando. The flag is cleared before the queries so that only this key answers
            // that way.
            Entorno.Hacienda.Procesando = true;
            var enProceso = new RegistroHistorial { Clave = Entorno.FacturaServices().Facturar(Entorno.Factura(), Entorno.Invoice()).Clave };
            Entorno.Hacienda.Procesando = false;

            Assert.True(Entorno.FacturaServices().Consultar(registro));
            // The return value is not checked here; only the fields written into registroNota are
            // asserted.
            Entorno.NotaServices().Consultar(registroNota);
            Assert.True(Entorno.FacturaServices().Consultar(desconocido));
            Assert.True(Entorno.FacturaServices().Consultar(enProceso));

            Assert.Equal(("aceptado", "OK"), (registro.EstadoFactura, registro.EstatusFactura));
            Assert.Equal(("aceptado", "OK"), (registroNota.EstadoFactura, registroNota.EstatusFactura));
            Assert.Equal(("Error al consultar la clave.", "NotFound"), (desconocido.EstadoFactura, desconocido.EstatusFactura));
            Assert.Equal(("procesando", "OK"), (enProceso.EstadoFactura, enProceso.EstatusFactura));
        }

        [Fact]
        public void Consultar_ConElTokenRechazado_DevuelveFalse()
        {
            // An API password the server was not created with gets the token refused, and
            // Consultar is expected to return false.
            Entorno.GuardarEmpresa(apiClave: "otra-clave");

            Assert.False(Entorno.FacturaServices().Consultar(new RegistroHistorial { Clave = Entorno.Factura().Clave }));
        }
    }
}
