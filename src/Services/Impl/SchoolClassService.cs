using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.Services;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Services.Impl
{
    public class SchoolClassService : ISchoolClassService
    {
        public ISchoolClassDao SchoolClassDao { private get; set; }
        public IClassComplectDao ClassComplectDao { private get; set; }

        /// <summary>
        /// Day classes of the plan with class types from..to (inclusive); the classes of one
        /// class complect count once.
        /// </summary>
        public int GetClassesAndComplectsCountByRange(long studyPlanId, ClassType from, ClassType to)
        {
            return CountClassesAndComplects(studyPlanId, SchoolClassDao.GetDayClassesWithCorrection(studyPlanId, from, to), from, to);
        }

        public int GetClassesAndComplectsCountWithOutCorrByRange(long studyPlanId, ClassType from, ClassType to)
        {
            return CountClassesAndComplects(studyPlanId, SchoolClassDao.GetDayClassesWithoutCorrection(studyPlanId, from, to), from, to);
        }

        private int CountClassesAndComplects(long studyPlanId, IList<SchoolClass> classes, ClassType from, ClassType to)
        {
            var complects = ClassComplectDao.Get(studyPlanId, from, to);
            return classes.Select(sc => (object) complects.FirstOrDefault(cc => cc.Classes.Contains(sc)) ?? sc)
                .Distinct().Count();
        }
    }
}
