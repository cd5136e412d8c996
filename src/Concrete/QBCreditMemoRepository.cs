/*
 * Reads credit memos in a transaction-date range from QuickBooks through the shared QBSession and
 * maps each one to a CreditMemo. CreditMemoByDate runs a fixed order: initializeObjects,
 * setFilter, executeQuery, then the read. The filter setters write into the query that
 * initializeObjects appends, so they must come after it. executeQuery stores the response list in
 * a field, and both Count and getAtIndex read that field.
 */
using Interop.QBFC13;
using Model.Abstract;
using Model.Entities;
using System;
using System.Collections.Generic;

namespace Model.Concrete
{
    public class QBCreditMemoRepository : ICreditMemoRepository
    {
        private ICreditMemoQuery creditMemoQuery;
        private ICreditMemoRetList creditMemoRetList;
        private QBSession qBSession;

        public QBCreditMemoRepository()
        {
            qBSession = QBFactorySession.getInstance();
        }

        public IEnumerable<CreditMemo> CreditMemoByDate(DateTime from, DateTime to)
        {
            initializeObjects();
            setFilter(from, to);
            executeQuery();
            return readCreditsMemo();
        }

        private IEnumerable<CreditMemo> readCreditsMemo()
        {
            List<CreditMemo> lCreditMemos = new List<CreditMemo>();

            // Count is checked again on each pass. With no list it is 0 and an empty list comes
            // back.
            for (var i = 0; i < Count(); i++)
            {
                lCreditMemos.Add(getAtIndex(i));
            }
            return lCreditMemos;
        }

        private void initializeObjects()
        {
            qBSession = QBFactorySession.getInstance();
            // Appends a new credit memo query to the session's request message set, and both
            // filter setters write into this query.
            creditMemoQuery = qBSession.getRequestMsgSet().AppendCreditMemoQueryRq();
            creditMemoQuery.IncludeLineItems.SetValue(true);
            creditMemoQuery.IncludeLinkedTxns.SetValue(true);
            // Owner ID "0" asks for the data extensions that QBReadCreditMemo maps through
            // DataExtRetList.
            creditMemoQuery.OwnerIDList.Add("0");
        }

        public void setFilter(String refNumber)
        {
            creditMemoQuery.ORTxnQuery.TxnFilter.ORRefNumberFilter.RefNumberFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
            creditMemoQuery.ORTxnQuery.TxnFilter.ORRefNumberFilter.RefNumberFilter.RefNumber.SetValue(refNumber);
        }
        private void setFilter(DateTime from, DateTime to)
        {
            creditMemoQuery.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(from);
            creditMemoQuery.ORTxnQuery.TxnFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(to);
        }

        public void executeQuery()
        {
            // A failed query leaves no list, so no earlier result is read as this one's.
            if (qBSession.executeQuery())
                creditMemoRetList = (ICreditMemoRetList)qBSession.getResponse();
            else
                creditMemoRetList = null;
        }

        public CreditMemo getAtIndex(int index)
        {
            CreditMemo creditMemo = null;
            // Any exception while reading an entry is written to the console and null is returned,
            // so readCreditsMemo can add null entries. Such exceptions include a missing list or
            // an index out of range.
            try
            {
                ICreditMemoRet creditMemoRet = creditMemoRetList.GetAt(index);
                creditMemo = QBReadCreditMemo.readCreditMemoFromCreditMemoRet(creditMemoRet);
            }catch(Exception ex)
            {
                Console.WriteLine("ex: " + ex.ToString());
            }
            return creditMemo;
        }

        public int Count()
        {
            int result = 0;
            if (creditMemoRetList != null)
                result = creditMemoRetList.Count;
            return result;
        }
    }
}
