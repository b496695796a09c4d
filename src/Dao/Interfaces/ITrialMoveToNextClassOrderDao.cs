using DB.Objects.Orders.StudentOrders;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Приказы об условном переводе
    /// </summary>
    public interface ITrialMoveToNextClassOrderDao : IBaseDao<TrialMoveToNextClassOrder>
    {
    }
}
