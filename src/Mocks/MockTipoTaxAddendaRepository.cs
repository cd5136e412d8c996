/*
 * Lists nine three-letter tax type codes in a fixed order. The constructor fills the list, and
 * Tipos returns that same list.
 */
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockTipoTaxAddendaRepository : Abstract.ITipoTaxAddendaRepository
    {
        List<string> tipos;

        public MockTipoTaxAddendaRepository()
        {
            tipos = new List<string>();
            tipos.Add("LAC");
            tipos.Add("VAT");
            tipos.Add("GST");
            tipos.Add("AAA");
            tipos.Add("AAD");
            tipos.Add("FRE");
            tipos.Add("LOC");
            tipos.Add("STT");
            tipos.Add("OTH");
        }
        /// <summary>
        /// Returns the stored list instance, so callers see the codes in insertion order, with
        /// "OTH" last.
        /// </summary>
        public IEnumerable<string> Tipos
        {
            get
            {
                return tipos;
            }
        }
    }
}
