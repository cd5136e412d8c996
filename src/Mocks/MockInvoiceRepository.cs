/*
 * Fakes the invoice store with two invoices. "Customer 1" has two line items and "Customer 2" has
 * three, both built by createItems. Invoices and InvoicesByDate return that same list.
 */
using Model.Abstract;
using Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Model.Mocks
{
    public class MockInvoiceRepository : IInvoiceRepository
    {
        /// <summary>
        /// Public field, so any code holding the concrete class can change the list that both
        /// accessors return.
        /// </summary>
        public List<Invoice> invoices;

        public MockInvoiceRepository()
        {
            invoices = new List<Invoice>();
            invoices.Add(new Invoice() { CustomerRef = "Customer 1", Items = createItems(2) });
            invoices.Add(new Invoice() { CustomerRef = "Customer 2", Items = createItems(3) });
        }

        private List<InvoiceItem> createItems(int numeroDeItems)
        {
            List<InvoiceItem> items = new List<InvoiceItem>();

            for(int i = 0;  i < numeroDeItems; i++)
            {
                // Every item is identical: quantity 1 at unit price 3 for an amount of 3. All
                // items share InvoiceItemId 1, so ids do not tell items apart.
                items.Add(new InvoiceItem() { Cantidad = 1, Concepto = "Producto de prueba", Importe = 3, PrecioUnitario = 3, Unidad = "H87", InvoiceItemId = 1, QuickBookID = "MMDAMMMHT"});
            }

            return items;
        }
        

        public IEnumerable<Invoice> Invoices
        {
            get
            {
                return invoices;
            }
        }

        /// <summary>
        /// Both dates are ignored, and every range returns the full list.
        /// </summary>
        public IEnumerable<Invoice> InvoicesByDate(DateTime from, DateTime to)
        {
            return invoices;
        }
    }
}
