/*
 * Supplies two tax category strings, "Retenido" and "Transferido", kept in a list that the
 * constructor fills and Categorys returns without copying.
 */
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockTaxCategoryAddendaRepository : Abstract.ITaxCategoryAddendaRepository
    {
        List<string> categorys;

        public MockTaxCategoryAddendaRepository()
        {
            categorys = new List<string>();
            categorys.Add("Retenido");
            categorys.Add("Transferido");
        }
        public IEnumerable<string> Categorys
        {
            get
            {
                return categorys;
            }
        }
    }
}
