/*
 * Contract for order access: a typed lookup by id, and order lists for a unit over a date range,
 * optionally filtered by type and cancellation.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using DB.Objects;
using DB.Objects.Orders;

namespace DB.Dao.Interfaces
{
    public interface IBaseOrderDao : IBaseDao<BaseOrder>
    {
        T Get<T>(long id) where T : BaseOrder;

        IList<OrderInfo> GetAll(DateTime from, DateTime to, long ouId);
        IList<OrderInfo> GetAll(DateTime from, DateTime to, long ouId, OrderType[] orderTypes, bool includeCanceled);
    }
}
