/*
 * One invoice or credit-memo line; the example turns Concepto, Cantidad, PrecioUnitario, Importe
 * and MontoImpuesto into a detail line.
 */
namespace Model.Entities
{
    public class InvoiceItem
    {
        public int InvoiceItemId { get; set; }
        public string QuickBookID { get; set; }
        public string Concepto { get; set; }
        public decimal Cantidad { get; set; }
        public string Unidad { get; set; }
        public decimal PrecioUnitario { get; set; }
        public decimal Importe { get; set; }
        public decimal MontoImpuesto { get; set; }
        public string SalesTaxCode { get; set; }
    }
}
