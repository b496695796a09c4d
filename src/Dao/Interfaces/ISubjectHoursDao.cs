/*
 * Base DAO for SubjectHours: lists the hours of a study plan, and returns federal and regional
 * hour values as doubles for a given plan and GroupSubject.
 */
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface ISubjectHoursDao : IBaseDao<SubjectHours>
    {
        IList<SubjectHours> GetForStudyPlan(long studyPlanId);
        double GetFederalHours(long studyPlanId, GroupSubject groupSubject);
        double GetRegionalHours(long studyPlanId, GroupSubject groupSubject);
    }
}
