/*
 * Returns the EgeStatistic rows whose Ou id and StudyYear id both match the given ids, using the
 * inherited LINQ query source.
 */
using System.Collections.Generic;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
  public class EgeStatisticDao : BaseDao<EgeStatistic>, IEgeStatisticDao
  {
    public IList<EgeStatistic> Get(long ouId, long studyYearId)
    {
      return linq.Where(s => s.Ou.Id == ouId && s.StudyYear.Id == studyYearId).ToList();
    }

  }
}
