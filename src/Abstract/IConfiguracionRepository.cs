/*
 * Returns the configuration; SettingsConfiguracionRepository builds it from appSettings.
 */
using Model.Entities;

namespace Model.Abstract
{
    public interface IConfiguracionRepository
    {
        Configuracion getConfiguracion();
    }
}
