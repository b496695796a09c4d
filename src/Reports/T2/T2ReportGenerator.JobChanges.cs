using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Reports.T2;
using DB.Objects.Orders.WorkerOrders;

namespace DB.Reports.T2
{
    public partial class T2ReportGenerator
    {
        /// <summary>
        /// Hiring and transfer orders of the worker (JobSuggestedOrder and its subclasses), oldest
        /// first, for the "приём на работу и переводы" section of the card.
        /// </summary>
        private List<DtoT2JobSuggestedOrder> GetJobChanges(long workerId)
        {
            return session.CreateQuery(
                @"
select jso
from JobSuggestedOrder jso, WorkerToOrder wto
where wto.Worker.Id=:id and wto.Order.Id = jso.Id
order by jso.OrderInfo.OrderDate")
                .SetParameter("id", workerId)
                .List<JobSuggestedOrder>()
                .Select(t => ToDto(t))
                .ToList();
        }
    }
}
