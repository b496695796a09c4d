// Stand-in for Spring.NET's ConnectionHolder: the connection and transaction bound to a provider
// while a transaction runs.
using System.Data;

namespace Spring.Data.Support
{
    public class ConnectionHolder
    {
        public ConnectionHolder(IDbConnection connection, IDbTransaction transaction)
        {
            Connection = connection;
            Transaction = transaction;
        }

        public IDbConnection Connection { get; private set; }

        public IDbTransaction Transaction { get; private set; }
    }
}
