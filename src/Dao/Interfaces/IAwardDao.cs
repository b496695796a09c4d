/*
 * Award access, with deletion of the awards created by a given order.
 */
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IAwardDao : IBaseDao<Award>
    {
        void DeleteCreatedByOrder(long orderId);
    }
}
