/*
 * One payment condition, held as a single text value.
 */
namespace Model.Entities
{
    public class CondicionPago
    {
        public string Condicion { get; set; }
    }
}
