/*
 * Extends the base DAO for EgeSubject with a list of the subjects for one study year and a Migrate
 * operation that takes one subject.
 */
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IEgeSubjectDao : IBaseDao<EgeSubject>
    {
        IList<EgeSubject> GetForYear(long studyYearId);
        void Migrate(EgeSubject egeSubject);
    }
}
