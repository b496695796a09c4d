/*
 * Reads property values for a passport and study year, using HQL for simple lookups and native SQL
 * when each property type must be paired with its value. GetForFolder returns every property type
 * in a folder, even those with no stored value for that passport and year.
 */
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Dao.Objects;
using DB.Objects;

namespace DB.Dao
{
    public class MuoPropertyDao : BaseDao<MuoProperty>, IMuoPropertyDao
    {
        #region Implementation of IMuoPropertyDao

        /// <summary>
        /// The passport and year tests sit in the ON clause, not in WHERE, so a property type with
        /// no matching value is still returned, with null property columns.
        /// </summary>
        public IList<MuoPropertyWithType> GetForFolder(long passportId, MuoPropertyFolder folderType, long studyYearId)
        {
            var query =
                "select {pt.*}, {p.*} from muo_property_type pt left join muo_property p on (pt.id = p.property_type_id   and p.muo_passport_id = :passportId and p.study_year_id = :studyYearId)\r\n" +
                "                            where pt.parent_folder_id = :folderId";

            // AddEntity order fixes the result array: index 0 holds the type and index 1 the
            // property, which is null when the left join found no row.
            IList<object[]> lol = session.CreateSQLQuery(query).AddEntity
                ("pt", typeof(MuoPropertyTypeEx))
                .AddEntity("p", typeof(MuoProperty))
                .SetParameter("passportId", passportId)
                .SetParameter("folderId", (long)folderType)
                .SetParameter("studyYearId", studyYearId)
                .List<object[]>();

            IList<MuoPropertyWithType> resultList = new List<MuoPropertyWithType>();

            foreach (var r in lol)
            {
                resultList.Add(new MuoPropertyWithType((MuoProperty) r[1],(MuoPropertyTypeEx)r[0]));
            }
            return resultList;
        }

        public bool IsPropertiesExists(long muoId, long studyYearId)
        {
            // Counts matching rows and reports true when at least one exists.
            return session.CreateQuery("select count(mp.Id) from MuoProperty mp where mp.MuoPassport.Id=:muoId and mp.StudyYear.Id=:studyYearId").SetParameter("muoId", muoId).SetParameter("studyYearId",studyYearId).UniqueResult<long>() > 0;
        }

        public IList<MuoProperty> GetAll(long muoId, long studyYearId)
        {
            return
                session.CreateQuery("from MuoProperty mp where mp.MuoPassport.Id=:muoId and mp.StudyYear.Id=:studyYearId").SetParameter("muoId", muoId).SetParameter("studyYearId", studyYearId).List<MuoProperty>();
        }

        /// <summary>
        /// UniqueResult returns null when the passport has no value of this type for the year and
        /// throws if several exist.
        /// </summary>
        public MuoProperty Get(long muoPassportId, MuoPropertyType muoPropertyType, long studyYearId)
        {
            return
                session.CreateQuery("from MuoProperty mp where mp.MuoPassport.Id=:muoId and mp.StudyYear.Id=:studyYearId and mp.MuoPropertyType=:type")
                .SetParameter("muoId", muoPassportId)
                .SetParameter("studyYearId", studyYearId)
                .SetParameter("type", muoPropertyType).UniqueResult<MuoProperty>();
        }

        #endregion
    }
}
