/*
 * Gives TrialMoveToNextClassOrder entities the data access inherited from BaseDao.
 */
using DB.Dao.Interfaces;
using DB.Objects.Orders.StudentOrders;

namespace DB.Dao
{
    public class TrialMoveToNextClassOrderDao : BaseDao<TrialMoveToNextClassOrder>, ITrialMoveToNextClassOrderDao
    {
    }
}
