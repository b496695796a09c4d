/*
 * Base DAO for SchoolPreparation, plus a single-record lookup by ou id and study year id.
 */
using DB.Objects;

namespace DB.Dao.Interfaces {
    public interface ISchoolPreparationDao : IBaseDao<SchoolPreparation> {
         SchoolPreparation Get(long ouId, long studyYearId);
    }
}
