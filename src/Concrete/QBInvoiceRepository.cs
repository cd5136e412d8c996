/*
 * Reads QuickBooks invoices in a transaction-date range through the shared QBSession and maps each
 * one to an Invoice. InvoicesByDate appends the query, sets the date filter and runs it. It then
 * reads every entry of the stored response list by index. The filter must follow initializeObjects
 * because it writes into the query that call creates.
 */
using Interop.QBFC13;
using Model.Abstract;
using Model.Entities;
using System;
using System.Collections.Generic;

namespace Model.Concrete
{
    public class QBInvoiceRepository : IInvoiceRepository
    {

        private IInvoiceQuery invoiceQuery;
        private IInvoiceRetList invoiceRetList;
        private QBSession qBSession;

        public QBInvoiceRepository()
        {
            qBSession = QBFactorySession.getInstance();
        }

        public IEnumerable<Invoice> InvoicesByDate(DateTime from, DateTime to)
        {
            initializeObjects();
            setFilter(from, to);
            executeQuery();
            List<Invoice> invoices = new List<Invoice>();

            // With a failed query the list is null, Count returns 0, and an empty list comes back
            // rather than null.
            for(var i=0;i< Count(); i++)
            {
                invoices.Add(getAtIndex(i));
            }
            return invoices;
            
        }

        private void initializeObjects()
        {
            invoiceQuery = qBSession.getRequestMsgSet().AppendInvoiceQueryRq();
            // Line items are requested so QBReadInvoice can build Items from ORInvoiceLineRetList.
            invoiceQuery.IncludeLineItems.SetValue(true);
            invoiceQuery.IncludeLinkedTxns.SetValue(true);
            // Owner ID "0" asks for the data extensions (custom fields) that QBReadInvoice maps
            // through DataExtRetList.
            invoiceQuery.OwnerIDList.Add("0");
           
        }

        private void setFilter(String refNumber)
        {
            invoiceQuery.ORInvoiceQuery.InvoiceFilter.ORRefNumberFilter.RefNumberFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
            invoiceQuery.ORInvoiceQuery.InvoiceFilter.ORRefNumberFilter.RefNumberFilter.RefNumber.SetValue(refNumber);
        }

        private void setFilter(DateTime from, DateTime to)
        {
            invoiceQuery.ORInvoiceQuery.InvoiceFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(from);
            invoiceQuery.ORInvoiceQuery.InvoiceFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(to);
        }

        private void executeQuery()
        {
            // A failed query leaves no list, so no earlier result is read as this one's.
            if (qBSession.executeQuery())
                invoiceRetList = (IInvoiceRetList)qBSession.getResponse();
            else
                invoiceRetList = null;
        }

        private Invoice getAtIndex(int index)
        {
            // An exception here, from a null list or an index past Count, is not caught and ends
            // InvoicesByDate.
            IInvoiceRet invoiceRet = invoiceRetList.GetAt(index);
            
            Invoice invoice = QBReadInvoice.readInvoiceFromInvoiceRet(invoiceRet);
            
            return invoice;
        }

        public int Count()
        {
            int result = 0;
            if (invoiceRetList != null)
                result = invoiceRetList.Count;
            return result;
        }

    }   
}
