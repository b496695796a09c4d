using FirebirdSql.Data.FirebirdClient;

namespace DB.Dao.Kladr
{
	/// <summary>
	/// The KLADR database that KladrDao reads and rebuilds: regions, their districts, the
	/// districts' settlements and the settlements' streets.
	/// </summary>
	public static class KladrDatabase
	{
		private static readonly string[] Schema =
			{
				"create table region (id bigint not null primary key, text varchar(100), type varchar(20))",
				"create table district (id bigint not null primary key, text varchar(100), type varchar(20), region_id bigint)",
				"create table settlement (id bigint not null primary key, text varchar(100), type varchar(20), district_id bigint)",
				"create table street (id bigint not null primary key, text varchar(100), type varchar(20), settlement_id bigint, post_index varchar(6))"
			};

		public static void Create(string path)
		{
			var connectionString = string.Format(Container.ConnectionStringFormat, path);
			FbConnection.CreateDatabase(connectionString);
			var connection = new FbConnection(connectionString);
			using (connection)
			{
				connection.Open();
				foreach (var statement in Schema)
					using (var command = new FbCommand(statement, connection))
						command.ExecuteNonQuery();
			}
			// Released, so that KladrDao's rebuild can replace the file.
			FbConnection.ClearPool(connection);
		}
	}
}
