using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.Xsd;

namespace DB.Reports.Sv1
{
    public partial class Sv1ReportGenerator
    {
        /// <summary>
        /// Students of the given schools with a repeat-year order (not cancelled) dated in the
        /// previous study year; column 13 of Table 3 counts them. With no schools or no previous
        /// year the list is empty.
        /// </summary>
        private IList<long> GetBadStudents(SV1Data result, List<long> ouIds)
        {
            if (ouIds.Count == 0 || result.PrevYear == null)
                return new List<long>();
            return session.CreateQuery(
                @"select distinct sto.Student.Id 
from StudentToOrder sto
where sto.Order.OrderInfo.Ou.Id in (:ouIds) and
sto.Order.OrderInfo.OrderType=:orderType and
sto.Order.OrderInfo.CancelledBy is null and
sto.Order.OrderInfo.OrderDate between :from and :to")
                .SetParameterList("ouIds", ouIds.ToArray())
                .SetParameter("orderType", OrderType.StudentOstavlenNaVtoroyGod)
                .SetParameter("from", result.PrevYear.BeginDate)
                .SetParameter("to", result.PrevYear.EndDate)
                .List<long>();
        }
    }
}
