/*
 * Reads an organisation's status history, either as a list ordered by change date or as the status
 * in effect on a given date.
 */
using System.Collections.Generic;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class OuStatusDao : BaseDao<OuStatus>, IOuStatusDao
    {
        public IList<OuStatus> GetForOu(long ouId)
        {
            return linq.Where(status => status.Ou.Id == ouId).OrderBy(status => status.ChangeDate).ToList();
        }

        /// <summary>
        /// Takes the latest change on or before date, including that same day. Example: changes on
        /// day 10 and day 20 give the day-10 status for day 15 and the day-20 status for day 20.
        /// </summary>
        public string GetStatus(Ou ou, System.DateTime date)
        {
             string status = linq.Where(status => status.Ou==ou && status.ChangeDate <= date)
				.OrderByDescending(status => status.ChangeDate).Select(status=>status.Status).FirstOrDefault();

	         // With no change on or before the date, the default open status is returned.
	         if (string.IsNullOrEmpty(status)) status = "Открыто";
	         return status;	        
        }
    }
}
