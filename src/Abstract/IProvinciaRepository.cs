/*
 * Lists every province, or finds one by its numeric code.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface IProvinciaRepository
    {
        IEnumerable<Provincia> getAll();
        Provincia search(int codigo);
    }
}
