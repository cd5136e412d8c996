/*
 * Stands in for the customer store with one working member. getCustomerBy fabricates a Customer,
 * while listing, saving and updating all throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using Model.Entities;
using Model.Abstract;

namespace Model.Mocks
{
    public class MockCustomerRepository : ICustomerRepository
    {
        public IEnumerable<Customer> Customers
        {
            get
            {
                throw new NotImplementedException();
            }
        }

      

        /// <summary>
        /// Never looks anything up: it builds a new Customer whose Nombre is the reference passed
        /// in. Two calls with the same reference return distinct objects, and a null reference
        /// gives a null Nombre.
        /// </summary>
        public Customer getCustomerBy(string customerRef)
        {
            Customer customer = new Customer();
            customer.Nombre = customerRef;
            return customer;
        }

        public void save(Customer customer)
        {
            throw new NotImplementedException();
        }

        public void update(Customer customer)
        {
            throw new NotImplementedException();
        }
    }
}
