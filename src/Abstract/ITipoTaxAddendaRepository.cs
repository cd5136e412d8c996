/*
 * Exposes the tax addenda's type names as a sequence of strings.
 */
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface ITipoTaxAddendaRepository
    {
        IEnumerable<string> Tipos { get; }
    }
}
