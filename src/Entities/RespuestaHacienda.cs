using Newtonsoft.Json;

namespace Model.Entities
{
    /// <summary>
    /// The reception API's answer about one key: its state and its reply XML in Base64.
    /// </summary>
    public class RespuestaHacienda
    {
        [JsonProperty("ind-estado")]
        public string ind_estado { get; set; }

        [JsonProperty("respuesta-xml")]
        public string respuesta_xml { get; set; }
    }
}
