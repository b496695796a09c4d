/*
 * Looks up a worker's positions whose period covers a given date, with both bounds inclusive. Get
 * and GetAllOpenStavks run the same query, GetAnyOpenStavka picks from Get's result, and
 * GetStavkaByJob narrows the match to one position name and treats more than one hit as a
 * validation error.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;
using Contracts.DTO.Dictionaries;
using Contracts.Exceptions;


namespace DB.Dao
{
    public class StavkaDao : BaseDao<Stavka>, IStavkaDao
    {
        /// <summary>
        /// Returns every position of the worker in force at now, or an empty list when there are
        /// none.
        /// </summary>
        public IList<Stavka> Get(long workerId, DateTime now)
        {
            return session.CreateQuery(@"from Stavka as st 
                where st.Worker.Id = :workerId and :now between st.Period.BeginDate and st.Period.EndDate")
                .SetParameter("workerId", workerId)
                .SetParameter("now", now)
                .List<Stavka>();
        }

        public bool HasOpenStavka(long workerId, DateTime now)
        {
            // Counts positions in force at now, both period bounds inclusive.
            return session.CreateQuery(@"select count(st.Id) from Stavka as st 
                where st.Worker.Id = :workerId and :now between st.Period.BeginDate and st.Period.EndDate")
                .SetParameter("workerId", workerId)
                .SetParameter("now", now)
                .UniqueResult<long>() > 0;
        }

        public Stavka GetAnyOpenStavka(long workerId, DateTime now)
        {
            var stavks = Get(workerId, now);
            // Returns null when nothing is in force; otherwise it returns whichever row the
            // database gave first, because the query has no order by.
            if (stavks.Count == 0) return null;
            return stavks[0];
              
        }

        public IList<Stavka> GetAllOpenStavks(long workerId, DateTime now)
        {
            return session.CreateQuery(@"from Stavka as st 
                where st.Worker.Id = :workerId and :now between st.Period.BeginDate and st.Period.EndDate")
                .SetParameter("workerId", workerId)
                .SetParameter("now", now)
                .List<Stavka>(); 
        }

        public Stavka GetStavkaByJob(long id, string name, DateTime date)
        {
            IList<Stavka> result = session.CreateQuery(@"from Stavka as st 
                where st.Worker.Id = :workerId and :date between st.Period.BeginDate and st.Period.EndDate
                and st.Job.PositionName = :name")
                .SetParameter("workerId", id)
                .SetParameter("date", date)
                .SetParameter("name", name)
                .List<Stavka>();
            // Two or more matches for one worker, date and position name raise the exception, with
            // the count and name in its message; zero matches give null.
            if (result.Count > 1) throw new KiasuoValidationException(String.Format("У одного работника найдено '{0}' ставок '{1}'",result.Count, name));
            return (result.Count > 0) ? result[0] : null;
        }
    }
}
