// Stand-in for Spring.NET's DbProvider (Spring.Data.Common): creates unopened connections to the
// main database through an ADO.NET provider factory.
using System.Data;
using System.Data.Common;

namespace Spring.Data.Common
{
    public class DbProvider : IDbProvider
    {
        private readonly DbProviderFactory factory;

        public DbProvider(DbProviderFactory factory, string connectionString)
        {
            this.factory = factory;
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public IDbConnection CreateConnection()
        {
            var connection = factory.CreateConnection();
            connection.ConnectionString = ConnectionString;
            return connection;
        }
    }
}
