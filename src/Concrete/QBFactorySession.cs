/*
 * Creates one QBSession named App CI on first request and returns that same instance on every
 * later call.
 */
namespace Model.Concrete
{
    public class QBFactorySession
    {
        private static QBSession qbSession = null;

        public static QBSession getInstance()
        {
            if (qbSession == null)
            {
                qbSession = new QBSession("App CI");
            }
            return qbSession;

        }
    }
}
