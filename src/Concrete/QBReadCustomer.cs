/*
 * Maps a QuickBooks customer response to a Customer, using ?. and ?? so that an absent phone,
 * email, account number or customer type gives 0, null or "".
 */
using Interop.QBFC13;
using Model.Entities;

namespace Model.Concrete
{
    public class QBReadCustomer
    {
        public static Customer readCustomerFromCustomerRet(ICustomerRet customerRet)
        {
            Customer customer = new Customer();
            customer.NumTelefono = getNumeroTelefono(customerRet.AltPhone?.GetValue().ToString());
            customer.CorreoElectronico = customerRet.Email?.GetValue().ToString();
            customer.Nombre = customerRet.FullName.GetValue().ToString();
            customer.AccountNo = customerRet.AccountNumber?.GetValue()?.ToString() ?? "";
            customer.CustomerType = customerRet.CustomerTypeRef?.FullName?.GetValue().ToString() ?? "";

            return customer;
        }

        private static int getNumeroTelefono(string altPhone)
        {
            int numero = 0;
            if (!string.IsNullOrEmpty(altPhone))
            {
                // A value with separators, such as "2222-3333", does not parse and leaves 0.
                int.TryParse(altPhone, out numero);
            }
            return numero;
        }
    }
}
