// Stand-in for BLToolkit's DbManager: a disposable unit of database work over a connection or a
// transaction it is given.
using System.ComponentModel;
using System.Data;

namespace BLToolkit.Data
{
    public class DbManager : Component
    {
        public DbManager(IDbConnection connection)
        {
            Connection = connection;
        }

        public DbManager(IDbTransaction transaction)
        {
            Transaction = transaction;
            Connection = transaction.Connection;
        }

        public IDbConnection Connection { get; private set; }

        public IDbTransaction Transaction { get; private set; }
    }
}
