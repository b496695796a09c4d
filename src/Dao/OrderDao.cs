/*
 * Data access for orders and their OrderInfo headers, mostly through HQL on the inherited session.
 * It lists orders, checks and issues order numbers, and saves an order after its header. Most
 * numbering and listing queries widen an organisation id to its group through GetGroupIds.
 * GetGroupIds needs OuDao and FilialInfoDao to be injected before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;

namespace DB.Dao
{
    public class OrderDao : BaseDao<BaseOrder>, IOrderDao
    {
        #region Implementation of IOrderDao

        public IOuDao OuDao
        {
            private get;
            set;
        }

        public IFilialInfoDao FilialInfoDao
        {
            private get;
            set;
        }

        public IEnumerable<OrderInfo> GetForStudent(long studentId)
        {
            return session.CreateQuery("select sto.Order.OrderInfo from StudentToOrder sto where sto.Student.Id=:id").
                SetParameter("id", studentId).List<OrderInfo>();
        }

        /// <summary>
        /// Keeps orders whose study year period contains now, with both ends included.
        /// </summary>
        public IEnumerable<OrderInfo> GetForStudentInStudyYear(long studentId, DateTime now)
        {
            return session.CreateQuery(
                @"select sto.Order.OrderInfo from StudentToOrder sto
                        where sto.Student.Id=:id and :now between sto.Order.OrderInfo.StudyYear.Period.BeginDate and sto.Order.OrderInfo.StudyYear.Period.EndDate").
                SetParameter("id", studentId).SetParameter("now",now).List<OrderInfo>();
        }

        public IEnumerable<OrderInfo> GetForWorker(long workerId)
        {
            return session.CreateQuery("select wto.Order.OrderInfo from WorkerToOrder wto where wto.Worker.Id=:id").SetParameter("id", workerId).List<OrderInfo>();
        }

        /// <summary>
        /// Returns the prefix plus one more than the highest used number, so gaps are not reused.
        /// Example: prefix A with A1, A2 and A5 used gives A6, and with nothing used gives A1.
        /// </summary>
        public string GetNextOrderNumber(string prefix, DateTime now, long ouId)
        {
            IEnumerable<int> usedOrderNumbers = GetUsedOrderNumbers(prefix, now, ouId);

            int max = usedOrderNumbers.Any() ? usedOrderNumbers.Max() : 0;
            return string.Format("{0}{1}", prefix, max + 1);
        }

        /// <summary>
        /// Returns a bare int: the first used number, in ascending order, whose successor is
        /// unused. Example: 1, 2 and 5 used gives 3. A gap below the smallest used number is not
        /// found: 3 and 4 used gives 5, and nothing used gives 1.
        /// </summary>
        public int GetFirstFreeOrderNumber(string prefix, DateTime date, long ouId)
        {

            IEnumerable<int> usedOrderNumbers = GetUsedOrderNumbers(prefix, date, ouId);
            foreach (var usedOrderNumber in usedOrderNumbers.OrderBy(n => n))
            {
                var freeOrderNumber = usedOrderNumber + 1;
                if (!usedOrderNumbers.Contains(freeOrderNumber))
                    return freeOrderNumber;
            }
            return (usedOrderNumbers.Any() ? usedOrderNumbers.Max() : 0) + 1;
        }

        /// <summary>
        /// Compares the full number text across the group over the calendar year of orderDate.
        /// Annulated orders count here too.
        /// </summary>
        public bool IsOrderNumberExist(string orderNumber, DateTime orderDate, long ouId)
        {
			var yearBegin = new DateTime(orderDate.Year, 1, 1);
			var yearEnd = yearBegin.AddYears(1);

		    return session.CreateQuery("select o.Id from OrderInfo o where o.Ou.Id in (:ouIds) and o.OrderDate >= :begin and o.OrderDate < :end and o.Number = :number").SetParameterList(
                    "ouIds", GetGroupIds(ouId)).SetParameter("end", yearEnd).SetParameter("begin", yearBegin).SetParameter("number", orderNumber).List<long>().Any();
		}

        /// <summary>
        /// Checks only this organisation, not its group, and only dates strictly after date for the
        /// same order type.
        /// </summary>
        public bool LaterOrderExists(long ouId, DateTime date, OrderType orderType)
        {
            var count = session.CreateQuery("select count(oi.Id) from OrderInfo oi where oi.OrderDate > :date and oi.OrderType = :orderType and oi.Ou.Id=:ouId")
                .SetParameter("ouId", ouId).SetParameter("date", date).SetParameter("orderType", orderType).UniqueResult<long>();
            return count > 0;
        }

        /// <summary>
        /// The header is saved first, so the order is saved with a persisted OrderInfo.
        /// </summary>
        public override void Save(BaseOrder obj)
        {
            session.SaveOrUpdate(obj.OrderInfo);
            session.Save(obj);
        }

        /// <summary>
        /// Excludes annulated orders, includes both date ends and widens the organisation to its
        /// group.
        /// </summary>
        public IList<OrderInfo> GetAll(DateTime from, DateTime to, long ouId)
        {
            return session.CreateQuery("from OrderInfo oi where oi.Ou.Id in (:ouId) and oi.IsAnnulated=:false and oi.OrderDate between :from and :to")
                .SetParameter("false", false).SetParameterList("ouId", GetGroupIds(ouId)).SetParameter("from", from).SetParameter("to", to).List<OrderInfo>();
        }

        /// <summary>
        /// Queries the single organisation without widening it to its group.
        /// </summary>
        public IList<OrderInfo> GetAll(DateTime from, DateTime to, long ouId, OrderType[] orderTypes, bool includeCanceled)
        {
            return GetAll(from, to, new List<long> { ouId }, orderTypes, includeCanceled);
        }

        /// <summary>
        /// Unless includeCanceled is true, a condition dropping orders that have CancelledBy set is
        /// spliced into the HQL text.
        /// </summary>
        public IList<OrderInfo> GetAll(DateTime from, DateTime to, IList<long> ouIds, OrderType[] orderTypes,
            bool includeCanceled)
        {
            string query = string.Format("from OrderInfo oi where oi.Ou.Id in (:ouIds) and oi.OrderType in (:types) {0} and oi.OrderDate between :from and :to",
                includeCanceled ? string.Empty : " and oi.CancelledBy is null ");
            return session.CreateQuery(query).SetParameterList("ouIds", ouIds.ToArray()).SetParameter("from", from)
                .SetParameter("to", to).SetParameterList("types", orderTypes).List<OrderInfo>();
        }

        /// <summary>
        /// The HQL names the concrete type T, so only orders of that subclass match. No match gives
        /// null.
        /// </summary>
        public T Get<T>(long id) where T : BaseOrder
        {
            return session.CreateQuery(string.Format("from {0} ord where ord.Id = ?", typeof(T))).SetParameter(0, id).UniqueResult<T>();
        }

        #endregion

        /// <summary>
        /// Returns the numeric part after the prefix for each non-annulated number in the group and
        /// year. A suffix that does not parse counts as 0. Example: with prefix A, A12 yields 12
        /// and Ax yields 0.
        /// </summary>
        private IEnumerable<int> GetUsedOrderNumbers(string prefix, DateTime now, long ouId)
        {
            var relatedOus = GetGroupIds(ouId);

            // Numbers restart each calendar year; the range runs from 1 January up to, not
            // including, the next 1 January.
            var yearBegin = new DateTime(now.Year, 1, 1);
            var yearEnd = yearBegin.AddYears(1);

            return session.CreateQuery(
                @"select o.Number from OrderInfo o 
                    where o.Ou.Id in (:ouIds) and o.IsAnnulated = :false and o.Number like :prefix and o.OrderDate >= :beginTime and o.OrderDate < :endTime")
                .SetParameter("false", false).SetParameterList("ouIds", relatedOus).SetParameter("prefix", prefix + "%")
                .SetParameter("beginTime", yearBegin).SetParameter("endTime", yearEnd).List<string>().Select(t =>
                {
                    int outNum;
                    return int.TryParse(t.Substring(prefix.Length), out outNum) ? outNum : 0;
                });
        }

        /// <summary>
        /// Returns the group's ids that also belong to the family made of the parent organisation
        /// and its branches; otherwise it returns just ouId. Example: group 1, 2, 3, and ouId 2 a
        /// branch of parent 1 with branches 2 and 4. The family is 2, 4, 1, so the result is 1 and
        /// 2.
        /// </summary>
        private long[] GetGroupIds(long ouId)
        {
            var groups = OuDao.GetGroup(ouId);
            if (groups.Count > 1)
                //получить id всех филиалов по ouId (ouId может быть как родительским учреждением, так и филиалом)
            {
                var filialInfo = FilialInfoDao.GetForOu(ouId);
                // A branch id is first resolved to its parent, because branches are listed under
                // the parent.
                var filials = FilialInfoDao.GetFilials(filialInfo != null ? filialInfo.ParentOu.Id : ouId);

                if (filials.Count > 0)
                {
                    var filialsList = filials.Select(t => t.ChildOu.Id).ToList(); //список id филиалов
                    // The parent is added to the family so it can remain after the intersection.
                    filialsList.Add(filials.First().ParentOu.Id);
                    var groupsId = groups.Select(t => t.Id);
                    return groupsId.Intersect(filialsList).ToArray();
                }
            }
            return new[] { ouId };
        }
    }
}
