/*
 * Holds a fixed catalogue of payment methods, each a two-character string Clave with a descriptive
 * Metodo. The constructor fills it once and MetodosPago hands it out unchanged.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockMetodoPagoRepository : IMetodoPagoRepository
    {
        List<MetodoPago> Metodos;

        public MockMetodoPagoRepository()
        {
            Metodos = new List<MetodoPago>();
            // Keys are strings, so leading zeros such as in "01" are kept. The sequence has gaps,
            // jumping from "06" to "08" and from "08" to "28".
            Metodos.Add(new MetodoPago() { Clave = "01", Metodo = "Efectivo" });
            Metodos.Add(new MetodoPago() { Clave = "02", Metodo = "Cheque nominativo" });
            Metodos.Add(new MetodoPago() { Clave = "03", Metodo = "Transferencia electrónica de fondos" });
            Metodos.Add(new MetodoPago() { Clave = "04", Metodo = "Tarjeta de Crédito" });
            Metodos.Add(new MetodoPago() { Clave = "05", Metodo = "Monedero Electrónico" });
            Metodos.Add(new MetodoPago() { Clave = "06", Metodo = "Dinero electrónico" });
            Metodos.Add(new MetodoPago() { Clave = "08", Metodo = "Vales de despensa" });
            Metodos.Add(new MetodoPago() { Clave = "28", Metodo = "Tarjeta de Débito" });
            Metodos.Add(new MetodoPago() { Clave = "29", Metodo = "Tarjeta de Servicio" });
            Metodos.Add(new MetodoPago() { Clave = "98", Metodo = "NA" });
            Metodos.Add(new MetodoPago() { Clave = "99", Metodo = "Otros" });
        }
        /// <summary>
        /// Returns the list itself in insertion order. No search by Clave is offered here.
        /// </summary>
        public IEnumerable<MetodoPago> MetodosPago
        {
            get
            {
                return Metodos;
            }
        }
    }
}
