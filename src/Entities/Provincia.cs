/*
 * What IProvinciaRepository returns: a province's numeric code and its name.
 */
namespace Model.Entities
{
    public class Provincia
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
    }
}
