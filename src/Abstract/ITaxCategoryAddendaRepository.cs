/*
 * Exposes the tax category names as a sequence of plain strings.
 */
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface ITaxCategoryAddendaRepository
    {
        IEnumerable<string> Categorys { get; }
    }
}
