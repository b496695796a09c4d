using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;

namespace DB.Dao
{
    /// <summary>
    /// Data access for the links between students and student orders. Here an order is given by
    /// the id of its OrderInfo, as the reports pass it.
    /// </summary>
    public class StudentToOrderDao : BaseDao<StudentToOrder>, IStudentToOrderDao
    {
        public IList<Student> GetStudents(long orderId)
        {
            return session.CreateQuery("select sto.Student from StudentToOrder sto where sto.Order.OrderInfo.Id = :orderId")
                .SetParameter("orderId", orderId)
                .List<Student>();
        }

        public long GetStudentCount(long orderId)
        {
            return session.CreateQuery("select count(sto.Id) from StudentToOrder sto where sto.Order.OrderInfo.Id = :orderId")
                .SetParameter("orderId", orderId)
                .UniqueResult<long>();
        }

        /// <summary>
        /// Orders dated strictly after date, cancelled or annulled ones included.
        /// </summary>
        public IList<OrderInfo> HaveLaterOrders(long studentId, DateTime date)
        {
            return session.CreateQuery(@"select sto.Order.OrderInfo from StudentToOrder sto
where sto.Student.Id = :studentId and sto.Order.OrderInfo.OrderDate > :date")
                .SetParameter("studentId", studentId)
                .SetParameter("date", date)
                .List<OrderInfo>();
        }

        /// <summary>
        /// An empty list gives false without a query, since an empty IN list is not valid SQL.
        /// </summary>
        public bool HaveLaterOrders(IList<long> studentIdList, DateTime date)
        {
            if (studentIdList.Count == 0)
                return false;
            return session.CreateQuery(@"select count(sto.Id) from StudentToOrder sto
where sto.Student.Id in (:studentIds) and sto.Order.OrderInfo.OrderDate > :date")
                .SetParameterList("studentIds", new List<long>(studentIdList))
                .SetParameter("date", date)
                .UniqueResult<long>() > 0;
        }

        /// <summary>
        /// Only orders not cancelled by another order count. With onlyThisYear the order must belong
        /// to the study year containing date or a later one; otherwise it must be dated on or after
        /// date.
        /// </summary>
        public bool HasNotCancelledOrder(long studentId, DateTime date, OrderType ordType, bool onlyThisYear)
        {
            var dateCondition = onlyThisYear
                                    ? "sto.Order.OrderInfo.StudyYear.Period.EndDate >= :date"
                                    : "sto.Order.OrderInfo.OrderDate >= :date";
            return session.CreateQuery(@"select count(sto.Id) from StudentToOrder sto
where sto.Student.Id = :studentId and sto.Order.OrderInfo.OrderType = :orderType
and sto.Order.OrderInfo.CancelledBy is null and " + dateCondition)
                .SetParameter("studentId", studentId)
                .SetParameter("orderType", ordType)
                .SetParameter("date", date)
                .UniqueResult<long>() > 0;
        }
    }
}
