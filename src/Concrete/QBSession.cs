using Interop.QBFC13;

namespace Model.Concrete
{
    /// <summary>
    /// One connection and session with QuickBooks, opened on the company file that QuickBooks has
    /// open. Each query gets a request set of its own.
    /// </summary>
    public class QBSession
    {
        private QBSessionManager sessionManager;
        private IMsgSetRequest requestMsgSet;
        private IResponse response;

        public QBSession(string appName)
        {
            sessionManager = new QBSessionManager();
            sessionManager.OpenConnection("", appName);
            sessionManager.BeginSession("", ENOpenMode.omDontCare);
        }

        /// <summary>
        /// A new, empty request set: the one that the next executeQuery runs.
        /// </summary>
        public IMsgSetRequest getRequestMsgSet()
        {
            requestMsgSet = sessionManager.CreateMsgSetRequest("US", 13, 0);
            return requestMsgSet;
        }

        /// <summary>
        /// True unless QuickBooks reported an error; a query that matched nothing is not one.
        /// </summary>
        public bool executeQuery()
        {
            response = sessionManager.DoRequests(requestMsgSet).ResponseList.GetAt(0);
            return response.StatusSeverity != "Error";
        }

        /// <summary>
        /// The ret list of the last answer, or null when nothing matched.
        /// </summary>
        public object getResponse()
        {
            return response.Detail;
        }
    }
}
