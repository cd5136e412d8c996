/*
 * Exposes two fixed payment forms, a single payment and payment in instalments, created once in
 * the constructor.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockFormaPagoRepository : IFormaPagoRepository
    {
        List<FormaPago> Formas;

        public MockFormaPagoRepository()
        {
            Formas = new List<FormaPago>();
            Formas.Add(new FormaPago() { Forma = "Pago en una sola exhibición" });
            Formas.Add(new FormaPago() { Forma = "Pago en parcialidades" });
        }
        /// <summary>
        /// Returns the stored list instance on each read, in insertion order.
        /// </summary>
        public IEnumerable<FormaPago> FormasPago
        {
            get
            {
                return Formas;
            }
        }
    }
}
