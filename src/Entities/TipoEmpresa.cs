/*
 * A plain pair of a text Id and its description, with no logic.
 */
namespace Model.Entities
{
    public class TipoEmpresa
    {
        public string Id { get; set; }
        public string Descripcion { get; set; }
    }
}
