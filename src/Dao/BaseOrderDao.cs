/*
 * Queries for orders: two lists of OrderInfo rows for one ouId within a date range, and a lookup
 * of one order of a given subtype by id. Each method runs one HQL query through the inherited
 * session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Contracts;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;

namespace DB.Dao
{
    public class BaseOrderDao : BaseDao<BaseOrder>, IBaseOrderDao
    {
        /// <summary>
        /// Returns the unit's orders dated from `from` to `to`, with both ends included by HQL
        /// between. Annulled orders are left out.
        /// </summary>
        public IList<OrderInfo> GetAll(DateTime from, DateTime to, long ouId)
        {
            return session
                .CreateQuery("from OrderInfo oi where oi.Ou.Id=:ouId and oi.IsAnnulated=:false and oi.OrderDate between :from and :to")
                .SetParameter("false", false)
                .SetParameter("ouId", ouId)
                .SetParameter("from", from)
                .SetParameter("to", to)
                .List<OrderInfo>();
        }

        public IList<OrderInfo> GetAll(DateTime from, DateTime to, long ouId, OrderType[] orderTypes, bool includeCanceled)
        {
            // When includeCanceled is false, a clause requiring CancelledBy to be null is spliced
            // into the query. This overload never checks IsAnnulated.
            var hql = string.Format("from OrderInfo oi where oi.Ou.Id=:ouId and oi.OrderType in (:types) {0} and oi.OrderDate between :from and :to", includeCanceled ? string.Empty : " and oi.CancelledBy is null ");
            
            return session
                .CreateQuery(hql)
                .SetParameter("ouId", ouId)
                .SetParameter("from", from)
                .SetParameter("to", to)
                .SetParameterList("types", orderTypes)
                .List<OrderInfo>();
        }

        public T Get<T>(long id) where T : BaseOrder
        {
            // The entity name in the HQL is the full type name of T. UniqueResult gives null when
            // no row has the id.
            return session
                .CreateQuery(string.Format("from {0} ord where ord.Id = ?", typeof(T)))
                .SetParameter(0, id)
                .UniqueResult<T>();
        }
    }
}
