/*
 * Declares the WCF client contract for the CFDI status query. It takes the printed expression and
 * returns an Acuse, either synchronously or as a Task.
 */
namespace Model.ServiceCFDI {
    
    
    /// <summary>
    /// The contract of the SAT's CFDI status service: SOAP 1.1, one operation.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceCFDI.IConsultaCFDIService")]
    public interface IConsultaCFDIService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsultaCFDIService/Consulta", ReplyAction="http://tempuri.org/IConsultaCFDIService/ConsultaResponse")]
        Acuse Consulta(string expresionImpresa);
        
        /// <summary>
        /// This uses the same Action and ReplyAction as the synchronous method, so WCF treats the
        /// two methods as one SOAP operation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsultaCFDIService/Consulta", ReplyAction="http://tempuri.org/IConsultaCFDIService/ConsultaResponse")]
        System.Threading.Tasks.Task<Acuse> ConsultaAsync(string expresionImpresa);
    }
}
