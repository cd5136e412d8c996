/*
 * Issuer identification in the reception body; Json.NET writes both names in lower camel case.
 */
using Newtonsoft.Json;

namespace Model.Entities
{
    public class Emisor
    {
        [JsonProperty("tipoIdentificacion")]
        public string TipoIdentificacion { get; set; }
        public string numeroIdentificacion { get; set; }
    }
}
