/*
 * Carries one invoice from QuickBooks to the document builder; in the example Subtotal, Iva,
 * Total, Moneda and TipoCambio fill the summary, and each of Items one detail line.
 */
using System;
using System.Collections.Generic;

namespace Model.Entities
{
    /// <summary>
    /// An invoice as read from QuickBooks.
    /// </summary>
    public class Invoice
    {
        public string TxnID { get; set; }
        public string RefNumber { get; set; }
        public DateTime TxnDate { get; set; }
        public string Template { get; set; }
        /// <summary>
        /// The customer's QuickBooks name, given to getCustomerBy to fetch the receptor.
        /// </summary>
        public string CustomerRef { get; set; }
        public string Rfc { get; set; }
        public string Memo { get; set; }
        public string Moneda { get; set; }
        public decimal TipoCambio { get; set; }
        public decimal Subtotal { get; set; }
        public decimal Iva { get; set; }
        public decimal PorcentajeIVA { get; set; }
        public decimal Total { get; set; }
        public string OrdenCompra { get; set; }
        public DateTime FechaOrdenCompra { get; set; }
        public string OrdenVenta { get; set; }
        public string Terminos { get; set; }
        public string ShipMethod { get; set; }
        public string TipoId { get; set; }
        public string MedioPago { get; set; }
        public DateTime FechaRecepcion { get; set; }
        public string NoProveedor { get; set; }
        public string NoRecibo { get; set; }
        /// <summary>
        /// Each item becomes one LineaDetalle, numbered by its position starting at 1.
        /// </summary>
        public List<InvoiceItem> Items { get; set; }
    }
}
