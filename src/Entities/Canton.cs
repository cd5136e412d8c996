/*
 * What ICantonRepository returns: a canton's numeric code and its name.
 */
namespace Model.Entities
{
    public class Canton
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
    }
}
