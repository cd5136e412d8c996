/*
 * Offers two currencies, identified only by Nombre as "MXN" and "USD", from a list filled once in
 * the constructor and returned by Monedas.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockMonedaRepository : IMonedaRepository
    {
        List<Moneda> monedas;

        public MockMonedaRepository()
        {
            monedas = new List<Moneda>();
            monedas.Add(new Moneda() { Nombre = "MXN" });
            monedas.Add(new Moneda() { Nombre = "USD" });
        }
        public IEnumerable<Moneda> Monedas
        {
            get
            {
                return monedas;
            }
        }
    }
}
