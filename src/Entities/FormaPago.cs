/*
 * One form of payment, held as a single text value.
 */
namespace Model.Entities
{
    public class FormaPago
    {
        public string Forma { get; set; }
    }
}
