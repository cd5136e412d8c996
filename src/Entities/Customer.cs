/*
 * What getCustomerBy returns; the example uses Nombre and CorreoElectronico for the receptor.
 */
namespace Model.Entities
{
    public class Customer
    {
        public string Nombre { get; set; }
        public int NumTelefono { get; set; }
        public string CorreoElectronico { get; set; }
        public string AccountNo { get; set; }
        public string CustomerType { get; set; }
    }
}
