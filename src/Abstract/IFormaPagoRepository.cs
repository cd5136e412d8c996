/*
 * Supplies the forms of payment, each held as a single text value.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface IFormaPagoRepository
    {
        IEnumerable<FormaPago> FormasPago { get; }
    }
}
