/*
 * Base DAO for StudyYear that finds a year by date, by study plan, by year number, or as the
 * latest existing year, plus a Migrate operation.
 */
using System;

using DB.Objects;

namespace DB.Dao.Interfaces {
    public interface IStudyYearDao : IBaseDao<StudyYear> {
         StudyYear GetByDate(DateTime date);
         StudyYear GetForStudyPlan(long studyPlanId);
         StudyYear GetYearForNumber(int yearNumber);        
         StudyYear GetLastExistingYear();
         void Migrate(StudyYear studyYear);
    }
}
