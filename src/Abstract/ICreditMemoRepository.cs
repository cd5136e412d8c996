/*
 * Returns the credit memos whose dates fall between two given dates.
 */
using Model.Entities;
using System.Collections.Generic;
using System;

namespace Model.Abstract
{
    public interface ICreditMemoRepository
    {
        IEnumerable<CreditMemo> CreditMemoByDate(DateTime from, DateTime to);
    }
}
