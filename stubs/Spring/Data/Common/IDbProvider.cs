// Stand-in for Spring.NET's IDbProvider (Spring.Data.Common): the connection string of the main
// database and a factory for new, unopened connections to it.
using System.Data;

namespace Spring.Data.Common
{
    public interface IDbProvider
    {
        string ConnectionString { get; set; }

        IDbConnection CreateConnection();
    }
}
