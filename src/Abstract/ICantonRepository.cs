/*
 * Lists every canton, or finds one by its numeric code.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface ICantonRepository
    {
        IEnumerable<Canton> getAll();
        Canton search(int codigo);
    }
}
