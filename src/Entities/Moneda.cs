/*
 * One currency as IMonedaRepository lists it, known by name only.
 */
namespace Model.Entities
{
    public class Moneda
    {
        public string Nombre { get; set; }
    }
}
