/*
 * Checks the mock catalog repositories' lookups and lists, and SConfiguration.ReadAsInt against
 * settings set while the test runs.
 */
using Model.Concrete;
using Model.Mocks;
using System.Configuration;
using System.Linq;
using Xunit;

namespace Model.Tests
{
    public class CatalogosTests
    {
        [Fact]
        public void Mocks_BuscanPorCodigoYListanSusCatalogos()
        {
            // A lookup by a code the catalog lacks is expected to return null rather than throw.
            // Here that is province 8, and below it is "3", which does not match the two-character
            // code "03".
            Assert.Equal("Heredia", new MockProvinciaRepository().search(4).Nombre);
            Assert.Null(new MockProvinciaRepository().search(8));
            Assert.Equal("Curridabat", new MockCantonRepository().search(18).Nombre);
            Assert.Equal(20, new MockCantonRepository().getAll().Count());
            Assert.Equal("DIMEX", new MockTipoEmpresaRepository().search("03").Descripcion);
            Assert.Null(new MockTipoEmpresaRepository().search("3"));
            Assert.Equal("08", new MockMetodoPagoRepository().MetodosPago.Single(m => m.Metodo == "Vales de despensa").Clave);
            Assert.Equal(new[] { "Contado", "Credito" }, new MockCondicionPagoRepository().CondicionesPago.Select(c => c.Condicion));
            Assert.Equal(new[] { "MXN", "USD" }, new MockMonedaRepository().Monedas.Select(m => m.Nombre));
        }

        [Fact]
        public void ReadAsInt_DevuelveElNumeroConfiguradoY0SinLaClave()
        {
            // AppSettings is shared process state, so this value stays set for later tests. A key
            // that is absent is expected to read as 0 rather than throw.
            ConfigurationManager.AppSettings.Set("DiasConsulta", "15");

            Assert.Equal(15, SConfiguration.ReadAsInt("DiasConsulta"));
            Assert.Equal(0, SConfiguration.ReadAsInt("ClaveQueNoExiste"));
        }
    }
}
