/*
 * Supplies the currencies, each known only by its Nombre.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface IMonedaRepository
    {
        IEnumerable<Moneda> Monedas { get; }
    }
}
