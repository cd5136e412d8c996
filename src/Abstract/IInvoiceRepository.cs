/*
 * Returns the invoices dated within a range; the example asks for today only.
 */
using Model.Entities;
using System.Collections.Generic;
using System;

namespace Model.Abstract
{
    public interface IInvoiceRepository
    {
        IEnumerable<Invoice> InvoicesByDate(DateTime from, DateTime to);
    }
}
