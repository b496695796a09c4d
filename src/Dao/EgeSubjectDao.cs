/*
 * Lists the EgeSubject rows of one study year through the inherited LINQ source, and hands a
 * single subject to the base Migrate with the fixed arguments "EGESUBJECT" and "INSERT".
 */
using System.Collections.Generic;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
  public class EgeSubjectDao : BaseDao<EgeSubject>, IEgeSubjectDao
  {
    public IList<EgeSubject> GetForYear(long studyYearId)
    {
      return linq.Where(s => s.Year.Id == studyYearId).ToList();
    }

    public void Migrate(EgeSubject obj)
    {
      base.Migrate(obj, "EGESUBJECT", "INSERT");
    }
  }
}
