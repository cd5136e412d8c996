/*
 * One payment method: a Clave code paired with its Metodo text.
 */
namespace Model.Entities
{
    public class MetodoPago
    {
        public string Clave { get; set; }
        public string Metodo { get; set; }
    }
}
