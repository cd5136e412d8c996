/*
 * Looks up QuickBooks customers through the shared QBSession and maps each one to a Customer. It
 * fetches either all customers or the first one whose name matches a given reference. Both paths
 * append a query with initializeObjects, run it with executeQuery, and then read by index from the
 * stored response list. The query must therefore be appended before any filter is set.
 */
using Interop.QBFC13;
using Model.Abstract;
using Model.Entities;
using System;
using System.Collections.Generic;

namespace Model.Concrete
{
    public class QBCustomerRepository : ICustomerRepository
    {
        private ICustomerQuery customerQuery;
        private ICustomerRetList customerRetList;
        private QBSession qBSession;

        public QBCustomerRepository()
        {
            qBSession = QBFactorySession.getInstance();
        }

        public Customer getCustomerBy(String customerRef)
        {
            Customer customer = null;
            initializeObjects();
            setFilter(customerRef);
            executeQuery();
            // Only the first match is returned. With no match, or a failed query, Count is 0 and
            // the result stays null.
            if (Count()>= 1)
            {
                customer = getAtIndex(0);
            }

            return customer;
        }

        public IEnumerable<Customer> Customers
        {
            get
            {
                // No filter is set here, so the query asks for every customer.
                initializeObjects();
                executeQuery();
                List<Customer> lcustomer = new List<Customer>();

                for (int i = 0; i < Count(); i++)
                {
                    lcustomer.Add(getAtIndex(i));
                }
                return lcustomer;
            }
        }

        private void initializeObjects()
        {
            // Each call appends a fresh query to the session's request message set.
            customerQuery = qBSession.getRequestMsgSet().AppendCustomerQueryRq();
           

        }

        private void setFilter(String customerRef)
        {
            customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcStartsWith);
            customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcEndsWith);
            customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue(customerRef);
        }

        private void executeQuery()
        {
            // A failed query leaves no list, so no earlier result is read as this one's.
            if (qBSession.executeQuery())
                customerRetList = (ICustomerRetList)qBSession.getResponse();
            else
                customerRetList = null;
        }

        private Customer getAtIndex(int index)
        {
            // Callers keep the index below Count(), which is 0 when the list is null, so GetAt is
            // reached only when a list is present.
            ICustomerRet customerRet = customerRetList.GetAt(index);

            Customer customer = QBReadCustomer.readCustomerFromCustomerRet(customerRet);

            return customer;
        }

        public int Count()
        {
            int result = 0;
            if (customerRetList != null)
                result = customerRetList.Count;
            return result;
        }
    }
}
