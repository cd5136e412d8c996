/*
 * Keeps four identification types, each a two-digit string Id with a Descripcion. getAll returns
 * all of them, and search returns one by Id.
 */
using System.Collections.Generic;
using System.Linq;
namespace Model.Mocks
{
    public class MockTipoEmpresaRepository : Abstract.ITipoEmpresaRepository
    {
        List<Entities.TipoEmpresa> tipos;

        public MockTipoEmpresaRepository()
        {
            tipos = new List<Entities.TipoEmpresa>();
            tipos.Add(new Entities.TipoEmpresa() { Id = "01", Descripcion = "Cédula Fisica" });
            tipos.Add(new Entities.TipoEmpresa() { Id = "02", Descripcion = "Cédula Juridica" });
            tipos.Add(new Entities.TipoEmpresa() { Id = "03", Descripcion = "DIMEX" });
            tipos.Add(new Entities.TipoEmpresa() { Id = "04", Descripcion = "NITE" });
        }

        public IEnumerable<Entities.TipoEmpresa> getAll()
        {
            return tipos;
        }

        public Entities.TipoEmpresa search(string id)
        {
            // The string comparison is exact and case-sensitive, so "1" does not find "01". An
            // unmatched or null id returns null.
            var tipoEmpresa = tipos.Where(t => t.Id == id).FirstOrDefault();
            return tipoEmpresa;
        }
    }
}
