/*
 * Supplies the payment methods, each a Clave paired with a Metodo.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface IMetodoPagoRepository
    {
        IEnumerable<MetodoPago> MetodosPago { get; }
    }
}
