/*
 * Supplies two fixed payment conditions, "Contado" and "Credito", built once in the constructor.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockCondicionPagoRepository : ICondicionPagoRepository
    {
        List<CondicionPago> Condiciones;

        public MockCondicionPagoRepository()
        {
            Condiciones = new List<CondicionPago>();
            Condiciones.Add(new CondicionPago() { Condicion = "Contado" });
            Condiciones.Add(new CondicionPago() { Condicion = "Credito" });
        }
        /// <summary>
        /// Returns the stored list itself, so every read yields the same two entries in insertion
        /// order.
        /// </summary>
        public IEnumerable<CondicionPago> CondicionesPago
        {
            get
            {
                return Condiciones;
            }
        }
    }
}
