/*
 * Gives SchoolBus entities the inherited BaseDao operations and adds no queries.
 */
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;


namespace DB.Dao
{
	public class SchoolBusDao : BaseDao<SchoolBus>, ISchoolBusDao
	{
	}
}
