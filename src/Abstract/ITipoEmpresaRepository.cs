/*
 * Lists every company type, or finds one by its string id.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface ITipoEmpresaRepository
    {
        IEnumerable<TipoEmpresa> getAll();
        TipoEmpresa search(string id);
    }
}
