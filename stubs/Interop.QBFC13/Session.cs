// Stand-in for QuickBooks Desktop and its QBFC13 SDK, which can't run here: the company file that
// QuickBooks has open, kept in memory, and the session manager that runs request sets against it.
using System.Collections.Generic;

namespace Interop.QBFC13
{
    /// <summary>The data of a company file. A caller fills it with the classes of Rets.cs.</summary>
    public class CompanyFile
    {
        public List<ICustomerRet> Customers { get; } = new List<ICustomerRet>();
        public List<IInvoiceRet> Invoices { get; } = new List<IInvoiceRet>();
        public List<ICreditMemoRet> CreditMemos { get; } = new List<ICreditMemoRet>();
    }

    /// <summary>The QuickBooks program itself, with the company file that it has open.</summary>
    public static class QuickBooksDesktop
    {
        public static CompanyFile OpenCompanyFile { get; } = new CompanyFile();
    }

    public enum ENOpenMode { omSingleUser, omMultiUser, omDontCare }

    public interface IMsgSetRequest
    {
        IInvoiceQuery AppendInvoiceQueryRq();
        ICreditMemoQuery AppendCreditMemoQueryRq();
        ICustomerQuery AppendCustomerQueryRq();
    }

    internal class MsgSetRequest : IMsgSetRequest
    {
        internal readonly List<IQBQuery> Requests = new List<IQBQuery>();

        private T append<T>(T query) where T : IQBQuery
        {
            Requests.Add(query);
            return query;
        }

        public IInvoiceQuery AppendInvoiceQueryRq() { return append(new InvoiceQuery()); }
        public ICreditMemoQuery AppendCreditMemoQueryRq() { return append(new CreditMemoQuery()); }
        public ICustomerQuery AppendCustomerQueryRq() { return append(new CustomerQuery()); }
    }

    /// <summary>
    /// The answer to one request. StatusCode 0 is success; 1 is "no match", an Info status with no
    /// Detail, as QuickBooks answers a query that finds nothing.
    /// </summary>
    public interface IResponse
    {
        int StatusCode { get; }
        string StatusSeverity { get; }
        object Detail { get; }
    }

    internal class Response : IResponse
    {
        public int StatusCode { get; set; }
        public string StatusSeverity { get; set; }
        public object Detail { get; set; }
    }

    public interface IResponseList { int Count { get; } IResponse GetAt(int index); }
    internal class ResponseList : QBList<IResponse>, IResponseList { }

    public interface IMsgSetResponse { IResponseList ResponseList { get; } }
    internal class MsgSetResponse : IMsgSetResponse { public IResponseList ResponseList { get; set; } }

    public class QBSessionManager
    {
        private CompanyFile company;

        public void OpenConnection(string appID, string appName) { }

        /// <summary>An empty file name opens the company file that QuickBooks has open.</summary>
        public void BeginSession(string qbFile, ENOpenMode openMode)
        {
            company = QuickBooksDesktop.OpenCompanyFile;
        }

        public IMsgSetRequest CreateMsgSetRequest(string country, short majorVersion, short minorVersion)
        {
            return new MsgSetRequest();
        }

        public IMsgSetResponse DoRequests(IMsgSetRequest request)
        {
            ResponseList responses = new ResponseList();
            foreach (IQBQuery query in ((MsgSetRequest)request).Requests)
            {
                object detail = query.Answer(company);
                responses.Add(new Response { StatusCode = detail == null ? 1 : 0, StatusSeverity = "Info", Detail = detail });
            }
            return new MsgSetResponse { ResponseList = responses };
        }
    }
}
