/*
 * Supplies the payment conditions, each held as a single text value.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface ICondicionPagoRepository
    {
        IEnumerable<CondicionPago> CondicionesPago { get; }
    }
}
