using DB.Objects.Orders;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Приказы по ученикам
    /// </summary>
    public interface IStudentOrderDao : IBaseDao<StudentOrder>
    {
    }
}
