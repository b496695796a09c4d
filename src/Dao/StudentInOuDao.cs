/*
 * Reads StudentInOu records, each of which places a student in an organisation for a Period and
 * links the orders that open and close that stay. Lookups find the record current at a date,
 * search by identity document, take the latest record by end date, or find records by closing
 * order. GetEnteredList fetches each record together with its EnterOldOrder in one query and
 * converts the pairs to DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.InOutLists;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders.StudentOrders;
using Spring.Transaction.Interceptor;

namespace DB.Dao
{
    public class StudentInOuDao : BaseDao<StudentInOu>, IStudentInOuDao
    {
        public IDictionaryDao DictionaryDao { private get; set; }

        /// <summary>
        /// Returns the record whose period covers date, inclusive at both ends; UniqueResult throws
        /// if two records cover it.
        /// </summary>
        public StudentInOu Get(long studentId, DateTime date)
        {
            return session.CreateQuery(
                "from StudentInOu sio where sio.Student.Id = ? and  ? between sio.Period.BeginDate and sio.Period.EndDate")
                .SetParameter(0, studentId).SetParameter(1, date).UniqueResult<StudentInOu>();
        }

        /// <summary>
        /// Matches students through any document in their Documents collection with exactly this
        /// series and number, keeping only records current at date, so several records can result.
        /// </summary>
        public IList<StudentInOu> FindStudentInOu(string docSeria, string docNumber, DateTime date)
        {
            return session.CreateQuery(
                @"select sio from StudentInOu sio, StudentDocument sd
where (:date between sio.Period.BeginDate and sio.Period.EndDate) and sd.Seria=:docSeria and sd.Number=:docNumber and sd in elements(sio.Student.Documents)")
                .SetParameter("docSeria", docSeria)
                .SetParameter("docNumber", docNumber)
                .SetParameter("date", date).List<StudentInOu>();
        }

        [Transaction(ReadOnly = true)]
        public IList<DtoEnteredStudent> GetEnteredList(IList<long> ouIds, DateTime beginDate, DateTime endDate)
        {
            // Each result row is an object array holding the StudentInOu and the EnterOldOrder
            // whose Id equals its OrderIn id. Rows are limited to EnterOldOrder orders dated in
            // the range and sorted by organisation code, then family name.
            var items = session.CreateQuery(
                @"select sio,ord from StudentInOu sio, EnterOldOrder ord
                        where sio.Ou.Id in (:ou) and sio.OrderIn.OrderInfo.OrderType = :type 
                        and sio.OrderIn.Id = ord.Id 
                        and sio.OrderIn.OrderInfo.OrderDate between :beginDate and :endDate order by sio.Ou.KiasuoCode, 
                        sio.Student.Person.Fio.Family")
                .SetParameter("type", OrderType.EnterOldOrder)
                .SetParameter("beginDate", beginDate)
                .SetParameter("endDate", endDate)
                .SetParameterList("ou", new List<long>(ouIds)).List();

            IList<StudentInOu> list = new List<StudentInOu>();
            foreach (object[] item in items)
            {
                var studentInOu = (StudentInOu)item[0];
                // OrderIn is replaced with the EnterOldOrder instance from the same row before
                // conversion.
                studentInOu.OrderIn = (EnterOldOrder)item[1];
                list.Add(studentInOu);
            }

            return list.Select(t => t.ToDtoEnterStudent()).ToList();
        }

        public StudentInOu GetLast(long studentId)
        {
            var list = session.CreateQuery(
                "from StudentInOu sio where sio.Student.Id = ? order by sio.Period.EndDate desc")
                .SetParameter(0, studentId).SetMaxResults(1).List<StudentInOu>();

            // SetMaxResults(1) leaves at most one row, so LastOrDefault returns the record with
            // the latest EndDate, or null.
            return list.LastOrDefault();
        }

        public IList<StudentInOu> GetByOutOrder(long orderId)
        {
            return session.CreateQuery("from StudentInOu sio where sio.OrderOut.OrderInfo.Id=:orderId")
                .SetInt64("orderId", orderId).List<StudentInOu>();
        }

    }
}
