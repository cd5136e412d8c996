/*
 * Carries one credit memo from the QuickBooks reader to the credit-note builder; it repeats
 * Invoice's fields except Template, Rfc, PorcentajeIVA and FechaOrdenCompra, and adds Descuento,
 * which Invoice lacks.
 */
using System;
using System.Collections.Generic;

namespace Model.Entities
{
    /// <summary>
    /// A credit memo as read from QuickBooks; its lines take the invoice line shape.
    /// </summary>
    public class CreditMemo
    {
        public string TxnID { get; set; }
        public string RefNumber { get; set; }
        public DateTime TxnDate { get; set; }
        public string CustomerRef { get; set; }
        public string Memo { get; set; }
        public string Moneda { get; set; }
        public decimal TipoCambio { get; set; }
        public decimal Subtotal { get; set; }
        public decimal Iva { get; set; }
        public decimal Descuento { get; set; }
        public decimal Total { get; set; }
        public string OrdenCompra { get; set; }
        public string OrdenVenta { get; set; }
        public string Terminos { get; set; }
        public string ShipMethod { get; set; }
        public string TipoId { get; set; }
        public string MedioPago { get; set; }
        public DateTime FechaRecepcion { get; set; }
        public string NoProveedor { get; set; }
        public string NoRecibo { get; set; }
        /// <summary>
        /// Lines reuse InvoiceItem, so a change to that type changes both credit-memo and invoice
        /// lines.
        /// </summary>
        public List<InvoiceItem> Items { get; set; }
    }
}
