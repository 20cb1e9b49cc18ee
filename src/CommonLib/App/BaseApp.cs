/*
 * Holds the remoting proxy and the table and key name fields that derived application classes
 * share.
 */
using ApServerProvider;

namespace Com.Garravik.MES.App
{
    public class BaseApp
    {
        protected RemotingProxy _remotingProxy;
        protected string TABLE_NAME;
        protected string PK_NAME;

        public BaseApp(RemotingProxy remotingProxy)
        {
            _remotingProxy = remotingProxy;
        }
    }
}
