/*
 * Exposes the available language names as a sequence of plain strings.
 */
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface ILanguageRepository
    {
        IEnumerable<string> Languages { get; }
    }
}
