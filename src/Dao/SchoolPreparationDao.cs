/*
 * Looks up an OU's single school preparation record for a study year, in addition to the inherited
 * BaseDao operations.
 */
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
	public class SchoolPreparationDao : BaseDao<SchoolPreparation>, ISchoolPreparationDao
	{
        /// <summary>
        /// Сведения о готовности школы к ОУП
        /// </summary>
        public SchoolPreparation Get(long ouId, long studyYearId)
        {
            // UniqueResult returns null when no record exists and throws when more than one record
            // matches the OU and year.
            return session.CreateQuery(
                    @"from SchoolPreparation sp                      
                      where sp.Ou.Id = :ouId and
                      sp.StudyYear.Id = :studyYearId")
                .SetParameter("ouId", ouId)
                .SetParameter("studyYearId", studyYearId)
                .UniqueResult<SchoolPreparation>();

        }
	}
}
