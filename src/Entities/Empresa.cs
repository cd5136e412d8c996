namespace Model.Entities
{
    /// <summary>
    /// The issuing company's row: its reception API user, its signing certificate and its document counters.
    /// </summary>
    public class Empresa
    {
        public int Id { get; set; }
        public string ApiUsuario { get; set; }
        public string ApiClave { get; set; }
        public string RutaCertificado { get; set; }
        public string PasswordCertificado { get; set; }
        public int NumeroComprobanteActual { get; set; }
        public int NumeroComprobanteActualCreditMemo { get; set; }
    }
}
