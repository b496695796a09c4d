using System.Data;
using BLToolkit.Data;

// ReSharper disable once CheckNamespace
namespace DB.Dao.Toolkit
{
    /// <summary>
    /// The project's DbManager: over the transaction of the current unit of work, or over a
    /// connection of its own.
    /// </summary>
    public class Db : DbManager
    {
        public Db(IDbTransaction transaction) : base(transaction)
        {
        }

        public Db(IDbConnection connection) : base(connection)
        {
        }
    }
}
