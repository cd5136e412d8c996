using Newtonsoft.Json;

namespace Model.Entities
{
    /// <summary>
    /// Identifies the receiver like Emisor; sinReceptor says that the document has none, and is not
    /// sent.
    /// </summary>
    public class Receptor : Emisor
    {
        [JsonIgnore]
        public bool sinReceptor { get; set; }
    }
}
