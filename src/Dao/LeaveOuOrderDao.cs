/*
 * An empty data-access class for leave orders, relying on BaseDao.
 */
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders.StudentOrders;
using NHibernate.Linq;

namespace DB.Dao
{
	public class LeaveOuOrderDao : BaseDao<LeaveOuOrder>, ILeaveOuOrderDao
	{
	}
}
