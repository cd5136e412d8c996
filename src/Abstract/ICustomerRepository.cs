/*
 * Lists all customers, or looks one up by an invoice's CustomerRef string.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface ICustomerRepository
    {
        IEnumerable<Customer> Customers { get; }
        Customer getCustomerBy(string customerRef);
    }
}
