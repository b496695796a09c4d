using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;

namespace DB.Dao
{
    /// <summary>
    /// Adds no members; StudentOrder persistence comes only from BaseDao.
    /// </summary>
    public class StudentOrderDao : BaseDao<StudentOrder>, IStudentOrderDao
    {
    }
}
