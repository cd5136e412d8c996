using Model.Abstract;
using Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Model.Mocks
{
    public class MockCreditMemoRepository : ICreditMemoRepository
    {
        List<CreditMemo> creditMemos;

        public MockCreditMemoRepository()
        {
            creditMemos = new List<CreditMemo>();
            creditMemos.Add(new CreditMemo());
            creditMemos.Add(new CreditMemo());
        }

        /// <summary>
        /// Both dates are ignored, so any range, even an empty or reversed one, returns the same
        /// two blank memos.
        /// </summary>
        public IEnumerable<CreditMemo> CreditMemoByDate(DateTime from, DateTime to)
        {
            return creditMemos;
        }
    }
}
