/*
 * Exposes the unit addenda's type names as a sequence of strings.
 */
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface ITipoUnidadAddendaRepository
    {
        IEnumerable<string> Tipos { get; }
    }
}
