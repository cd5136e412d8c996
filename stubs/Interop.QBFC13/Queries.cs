// Stand-in for QuickBooks Desktop and its QBFC13 SDK, which can't run here: the query requests and
// the filter chains that the repositories set. Each query answers from the open company file.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Interop.QBFC13
{
    /// <summary>A request of a request set: it answers with its ret list, or null when nothing matched.</summary>
    internal interface IQBQuery
    {
        object Answer(CompanyFile company);
    }

    public class TxnDateFilter
    {
        public QBDate FromTxnDate { get; } = new QBDate();
        public QBDate ToTxnDate { get; } = new QBDate();

        /// <summary>Both ends of the range are included; an unset end leaves that side open.</summary>
        internal bool Matches(IQBDateType txnDate)
        {
            DateTime date = txnDate?.GetValue().Date ?? DateTime.MinValue;
            return (!FromTxnDate.IsSet() || date >= FromTxnDate.GetValue().Date)
                && (!ToTxnDate.IsSet() || date <= ToTxnDate.GetValue().Date);
        }
    }
    public class ORTxnDateRangeFilter { public TxnDateFilter TxnDateFilter { get; } = new TxnDateFilter(); }
    public class TxnDateRangeFilter { public ORTxnDateRangeFilter ORTxnDateRangeFilter { get; } = new ORTxnDateRangeFilter(); }
    public class ORDateRangeFilter { public TxnDateRangeFilter TxnDateRangeFilter { get; } = new TxnDateRangeFilter(); }

    /// <summary>A text filter, compared without regard to case as QuickBooks does.</summary>
    public class MatchFilter
    {
        public QBMatchCriterion MatchCriterion { get; } = new QBMatchCriterion();

        internal bool Matches(QBString filter, IQBStringType field)
        {
            if (!filter.IsSet())
                return true;
            string value = field?.GetValue() ?? "";
            switch (MatchCriterion.GetValue())
            {
                case ENMatchCriterion.mcContains:
                    return value.Contains(filter.GetValue(), StringComparison.OrdinalIgnoreCase);
                case ENMatchCriterion.mcEndsWith:
                    return value.EndsWith(filter.GetValue(), StringComparison.OrdinalIgnoreCase);
                // An unset criterion falls through to StartsWith here, whereas QuickBooks rejects
                // a name or ref number filter that has no MatchCriterion.
                default:
                    return value.StartsWith(filter.GetValue(), StringComparison.OrdinalIgnoreCase);
            }
        }
    }
    public class RefNumberFilter : MatchFilter { public QBString RefNumber { get; } = new QBString(); }
    public class ORRefNumberFilter { public RefNumberFilter RefNumberFilter { get; } = new RefNumberFilter(); }

    public class TxnFilter
    {
        public ORRefNumberFilter ORRefNumberFilter { get; } = new ORRefNumberFilter();
        public ORDateRangeFilter ORDateRangeFilter { get; } = new ORDateRangeFilter();

        internal bool Matches(IQBDateType txnDate, IQBStringType refNumber)
        {
            RefNumberFilter refFilter = ORRefNumberFilter.RefNumberFilter;
            return ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.Matches(txnDate)
                && refFilter.Matches(refFilter.RefNumber, refNumber);
        }
    }
    public class ORInvoiceQuery { public TxnFilter InvoiceFilter { get; } = new TxnFilter(); }
    public class ORTxnQuery { public TxnFilter TxnFilter { get; } = new TxnFilter(); }

    public class NameFilter : MatchFilter { public QBString Name { get; } = new QBString(); }
    public class ORNameFilter { public NameFilter NameFilter { get; } = new NameFilter(); }
    public class CustomerListFilter { public ORNameFilter ORNameFilter { get; } = new ORNameFilter(); }
    public class ORCustomerListQuery { public CustomerListFilter CustomerListFilter { get; } = new CustomerListFilter(); }

    public interface IInvoiceQuery
    {
        IQBBoolType IncludeLineItems { get; }
        IQBBoolType IncludeLinkedTxns { get; }
        List<string> OwnerIDList { get; }
        ORInvoiceQuery ORInvoiceQuery { get; }
    }

    public interface ICreditMemoQuery
    {
        IQBBoolType IncludeLineItems { get; }
        IQBBoolType IncludeLinkedTxns { get; }
        List<string> OwnerIDList { get; }
        ORTxnQuery ORTxnQuery { get; }
    }

    public interface ICustomerQuery
    {
        ORCustomerListQuery ORCustomerListQuery { get; }
    }

    internal class InvoiceQuery : IInvoiceQuery, IQBQuery
    {
        public IQBBoolType IncludeLineItems { get; } = new QBBool();
        public IQBBoolType IncludeLinkedTxns { get; } = new QBBool();
        public List<string> OwnerIDList { get; } = new List<string>();
        public ORInvoiceQuery ORInvoiceQuery { get; } = new ORInvoiceQuery();

        /// <summary>
        /// This stub never reads IncludeLineItems, IncludeLinkedTxns or OwnerIDList. QuickBooks
        /// returns invoice lines only when IncludeLineItems is true, and custom fields only for the
        /// listed owner IDs, but this stub answers with whatever the stored records hold.
        /// </summary>
        public object Answer(CompanyFile company)
        {
            var found = company.Invoices.Where(i => ORInvoiceQuery.InvoiceFilter.Matches(i.TxnDate, i.RefNumber)).ToList();
            return found.Count == 0 ? null : new InvoiceRetList(found);
        }
    }

    internal class CreditMemoQuery : ICreditMemoQuery, IQBQuery
    {
        public IQBBoolType IncludeLineItems { get; } = new QBBool();
        public IQBBoolType IncludeLinkedTxns { get; } = new QBBool();
        public List<string> OwnerIDList { get; } = new List<string>();
        public ORTxnQuery ORTxnQuery { get; } = new ORTxnQuery();

        /// <summary>
        /// As with invoices, the flags and OwnerIDList are ignored here, so lines and custom fields
        /// come back whether or not they were asked for.
        /// </summary>
        public object Answer(CompanyFile company)
        {
            var found = company.CreditMemos.Where(c => ORTxnQuery.TxnFilter.Matches(c.TxnDate, c.RefNumber)).ToList();
            return found.Count == 0 ? null : new CreditMemoRetList(found);
        }
    }

    internal class CustomerQuery : ICustomerQuery, IQBQuery
    {
        public ORCustomerListQuery ORCustomerListQuery { get; } = new ORCustomerListQuery();

        public object Answer(CompanyFile company)
        {
            NameFilter filter = ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter;
            var found = company.Customers.Where(c => filter.Matches(filter.Name, c.FullName)).ToList();
            return found.Count == 0 ? null : new CustomerRetList(found);
        }
    }
}
