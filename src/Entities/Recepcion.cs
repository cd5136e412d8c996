namespace Model.Entities
{
    /// <summary>
    /// The body that the reception API takes, with its JSON names; comprobanteXml is the signed
    /// document in Base64.
    /// </summary>
    public class Recepcion
    {
        public string clave { get; set; }
        public string fecha { get; set; }
        public Emisor emisor { get; set; }
        public Receptor receptor { get; set; }
        public string comprobanteXml { get; set; }

        /// <summary>
        /// Json.NET leaves the receptor out of the body when the document has none.
        /// </summary>
        public bool ShouldSerializereceptor()
        {
            return receptor != null && !receptor.sinReceptor;
        }
    }
}
