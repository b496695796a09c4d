/*
 * Data access for orders stored as BaseOrder. It returns OrderInfo summaries per student, per
 * student within a study year, or per worker. It allocates order numbers and checks whether they
 * exist within one ou and date. It loads an order by id as a chosen BaseOrder subtype. It lists
 * orders over a date range for one or several ous, with optional filters for order type and
 * cancelled orders.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using DB.Objects;
using DB.Objects.Orders;

namespace DB.Dao.Interfaces {
    public interface IOrderDao : IBaseDao<BaseOrder> {
        IEnumerable<OrderInfo> GetForStudent(long studentId);
        IEnumerable<OrderInfo> GetForStudentInStudyYear(long studentId, DateTime now);
        IEnumerable<OrderInfo> GetForWorker(long workerId);

        string GetNextOrderNumber(string prefix, DateTime now, long ouId);
        bool IsOrderNumberExist(string orderNumber, DateTime orderDate, long ouId);
        bool LaterOrderExists(long ouId, DateTime date, OrderType orderType);

        int GetFirstFreeOrderNumber(string prefix, DateTime date, long ouId);

        T Get<T>(long id) where T : BaseOrder;


        IList<OrderInfo> GetAll(DateTime @from, DateTime to, long ouId);
        IList<OrderInfo> GetAll(DateTime @from, DateTime to, long ouId, OrderType[] orderTypes, bool includeCanceled);

        IList<OrderInfo> GetAll(DateTime from, DateTime to, IList<long> ouIds, OrderType[] orderTypes, bool includeCanceled);
    }
}
