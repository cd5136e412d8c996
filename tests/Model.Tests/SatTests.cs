/*
 * Checks the CFDI lookup service end to end: one receipt is registered in the test environment,
 * then queries built from the same expression must find it, while changing only the total or the
 * id must report it as not found.
 */
using Model.ServiceCFDI;
using System.ServiceModel;
using System.Threading.Tasks;
using Xunit;

namespace Model.Tests
{
    public class SatTests
    {
        [Fact]
        public async Task Consulta_DevuelveElAcuseDelCfdiRegistradoYNoEncontradoSiNoCoincide()
        {
            Entorno.Hacienda.Sat.Registrar("6F2A3C1E-1B2D-4E5F-8A9B-0C1D2E3F4A5B", "AAA010101AAA", "XAXX010101000", 1234.56m, "Vigente");
            var client = new ConsultaCFDIServiceClient(new BasicHttpBinding(), new EndpointAddress(Entorno.Hacienda.Url + "ConsultaCFDIService.svc"));
            // The query repeats the registered issuer, receiver, total and id, with the total
            // written zero-padded.
            const string expresion = "?re=AAA010101AAA&rr=XAXX010101000&tt=0000001234.560000&id=6F2A3C1E-1B2D-4E5F-8A9B-0C1D2E3F4A5B";

            Acuse encontrado = client.Consulta(expresion);
            // A total one cent off is enough to miss the record.
            Acuse otroTotal = client.Consulta(expresion.Replace("1234.56", "1234.57"));
            // Only the state is checked here, through the async call.
            Acuse otroUuid = await client.ConsultaAsync(expresion.Replace("6F2A", "7F2A"));

            Assert.Equal(("S - Comprobante obtenido satisfactoriamente.", "Vigente"), (encontrado.CodigoEstatus, encontrado.Estado));
            Assert.Equal(("N - 602: Comprobante no encontrado.", "No Encontrado"), (otroTotal.CodigoEstatus, otroTotal.Estado));
            Assert.Equal("No Encontrado", otroUuid.Estado);
        }
    }
}
