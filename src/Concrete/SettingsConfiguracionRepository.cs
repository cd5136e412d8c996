using Model.Abstract;
using Model.Entities;
using System.Configuration;

namespace Model.Concrete
{
    /// <summary>
    /// Reads the configuration from the appSettings; UrlFacturacion defaults to Hacienda's sandbox.
    /// </summary>
    public class SettingsConfiguracionRepository : IConfiguracionRepository
    {
        public Configuracion getConfiguracion()
        {
            Configuracion configuracion = new Configuracion();
            configuracion.UrlFacturacion = ConfigurationManager.AppSettings["UrlFacturacion"] ?? "https://api.comprobanteselectronicos.go.cr/recepcion-sandbox/v1/";
            return configuracion;
        }
    }
}
