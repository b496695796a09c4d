using DB.Dao.Interfaces;
using DB.Filters;
using DB.Objects;
using DB.Objects.Orders.StudentOrders;
using Spring.Data.Core;
using Spring.Data.NHibernate.Generic;
using VirtualUniversity.Utils;
using NHibernate.Linq;

namespace DB.Dao
{
	/// <summary>
	/// Data access for leave orders; everything comes from the generic base.
	/// </summary>
	public class LeaveOuOrderDao : BaseDao<LeaveOuOrder>, ILeaveOuOrderDao
	{
	}
}
