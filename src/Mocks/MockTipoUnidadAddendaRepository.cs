/*
 * Provides two unit type strings, "FREE GOODS" and "NUM_CONSUMER_UNITS", from a list the
 * constructor fills and Tipos returns as is.
 */
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockTipoUnidadAddendaRepository : Abstract.ITipoUnidadAddendaRepository
    {
        List<string> tipos;

        public MockTipoUnidadAddendaRepository()
        {
            tipos = new List<string>();
            tipos.Add("FREE GOODS");
            tipos.Add("NUM_CONSUMER_UNITS");
        }
        public IEnumerable<string> Tipos
        {
            get
            {
                return tipos;
            }
        }
    }
}
