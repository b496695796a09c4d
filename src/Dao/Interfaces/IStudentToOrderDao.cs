using System;
using System.Collections.Generic;

using DB.Objects;
using DB.Objects.Orders;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Links between students and orders.
    /// </summary>
    public interface IStudentToOrderDao : IBaseDao<StudentToOrder>
    {
        /// <summary>
        /// возвращает список студентов, которые привязаны к приказу
        /// </summary>
        IList<Student> GetStudents(long orderId);

        /// <summary>
        ///  Подучить количество учеников в приказе
        /// </summary>
        /// <param name="orderId">id приказа</param>
        long GetStudentCount(long orderId);
        /// <summary>
        /// Orders of the student dated after date; the list overload answers only yes or no.
        /// </summary>
        IList<OrderInfo> HaveLaterOrders(long studentId, DateTime date);
        bool HaveLaterOrders(IList<long> studentIdList, DateTime date);

        /// <summary>
        /// Выясняет, имеются ли приказы данного типа для данного ученика в заодной стадии обучения, а так же на позже
        /// </summary>
        /// <param name="ordType"> тип приказа </param>
        /// <param name="onlyThisYear"> true - если за эту стадию обучения, false - без учета стадии обучения</param>
        /// <returns>есть ли приказы</returns>
        bool HasNotCancelledOrder(long studentId, DateTime date, OrderType ordType, bool onlyThisYear);
    }
}
