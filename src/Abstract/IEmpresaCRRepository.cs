/*
 * Exposes the company rows; EFEmpresaCRRepository reads them from the database.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface IEmpresaCRRepository
    {
        IEnumerable<Empresa> Empresas { get; }
    }
}
