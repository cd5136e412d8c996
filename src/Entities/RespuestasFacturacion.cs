using System.Xml;

namespace Model.Entities
{
    /// <summary>
    /// What the reception API answered to one submission.
    /// </summary>
    public class RespuestasFacturacion
    {
        public string JsonEnvio { get; set; }
        public string JsonRespuesta { get; set; }
        public XmlDocument XmlRespuesta { get; set; }
        public string EstadoFactura { get; set; }
        public string EstatusFactura { get; set; }
    }
}
