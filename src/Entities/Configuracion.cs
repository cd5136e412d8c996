namespace Model.Entities
{
    /// <summary>
    /// The reception API's base address, ending in a slash.
    /// </summary>
    public class Configuracion
    {
        public string UrlFacturacion { get; set; }
    }
}
