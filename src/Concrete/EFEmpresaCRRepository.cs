/*
 * Each read of Empresas opens a fresh EFDbContext and copies all company rows into a list, so the
 * result stays usable after the context is disposed.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Model.Concrete
{
    public class EFEmpresaCRRepository : IEmpresaCRRepository
    {
        public IEnumerable<Empresa> Empresas
        {
            get
            {
                using (var dbContext = new EFDbContext())
                {
                    return dbContext.Empresas.ToList();
                }
            }
        }
    }
}
