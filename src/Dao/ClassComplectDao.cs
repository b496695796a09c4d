/*
 * Data access for class complects. It extends BaseDao and adds two HQL queries on the inherited
 * session. One checks whether a set of school classes sits in at most one given complect. The
 * other lists a study plan's complects whose class type falls in an inclusive range.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using NHibernate.Linq;

namespace DB.Dao
{
    public class ClassComplectDao : BaseDao<ClassComplect>, IClassComplectDao
    {
        /// <summary>
        /// Returns true when none of the classes is in any complect, or when every class that is in
        /// one is only in complectId. Classes outside all complects do not count against the
        /// result. Example: classes 5 and 7 found only in complect 3 give true for complectId 3 and
        /// false for 4. If they are found in complects 3 and 8, the result is false.
        /// </summary>
        public bool AllClassesUnboundOrFromComplect(IList<DtoSchoolClass> classes, long complectId)
        {
            // An empty list is answered without running a query or binding an empty id list.
            if (classes.Count == 0) return true;

            IList<long> classesId = new List<long>();
            foreach (var cls in classes)
                classesId.Add(cls.SchoolClassId);

            IList<long> complctIds = session.CreateQuery(
                @"select distinct cc.Id
                          from ClassComplect cc, SchoolClass sc 
                         where sc in elements(cc.Classes) 
                        and sc.Id in (:idList)").SetParameterList("idList", classesId.ToArray()).List<long>();
            // The ids are distinct, so this count is the number of different complects that hold
            // any of the classes.
            if (complctIds.Count > 1) return false;
            if (complctIds.Count == 0) return true;
            return complctIds[0] == complectId;
        }

        /// <summary>
        /// Returns class complects of the study plan with class types between min and max
        /// </summary>
        /// <param name="studyPlanId">Id of study plan</param>
        /// <param name="min">Min class type</param>
        /// <param name="max">Max class type</param>
        public IList<ClassComplect> Get(long studyPlanId, ClassType min, ClassType max)
        {
            // Both bounds are inclusive, so passing the same value for min and max selects exactly
            // one class type.
            return session.CreateQuery(
                   @"from ClassComplect cc 
                        where cc.StudyPlan.Id = :planId and
                        cc.ClassType >= :min and
                        cc.ClassType <= :max").SetParameter("planId", studyPlanId).SetParameter("min", min).SetParameter("max", max).List<ClassComplect>();
        }
    }
}
