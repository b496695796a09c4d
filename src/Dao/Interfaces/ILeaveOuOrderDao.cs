using DB.Objects.Orders.StudentOrders;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Приказы о выбытии из ОУ
    /// </summary>
    public interface ILeaveOuOrderDao : IBaseDao<LeaveOuOrder>
    {
    }
}
