/*
 * Declares lookups of User records within one ApplicationServer, by username with or without a
 * password hash.
 */
using DB.Objects;

namespace DB.Dao.Interfaces
{
	public interface IUserDao : IBaseDao<User>
	{
		User Get(string username, string passwordHash, ApplicationServer applicationServer);

		System.Collections.Generic.IList<User> GetAll(ApplicationServer applicationServer);


		User Get(string username, ApplicationServer applicationServer);
	}
}
