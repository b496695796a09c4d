using System;
using System.Collections.Generic;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class VacancyDao : BaseDao<Vacancy>, IVacancyDao
    {
        public IList<Vacancy> GetAll(DateTime date, IList<Ou> ouList)
        {
            // An open-ended vacancy, with a null end date, applies from its begin date on; it needs
            // its own clause, since "between" cannot match a null end.
            return session.CreateQuery(
                        @"from Vacancy v 
where v.Ou.Id in (:ouIds) 
and (:date between v.Period.BeginDate and v.Period.EndDate 
or :date >= v.Period.BeginDate and v.Period.EndDate is null)")
                        .SetParameter("date", date)
                        .SetParameterList("ouIds", ouList.Select(t => t.Id).ToArray())
                        .List<Vacancy>();
        }
    }
}
