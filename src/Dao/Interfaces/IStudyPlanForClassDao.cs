/*
 * Base DAO for StudyPlanForClass: lists the entries of one study plan, returns the subject-hours
 * DTOs of one entry, and deletes an entry by id.
 */
using System.Collections.Generic;

using DB.Objects;
using Contracts.DTO.StudyPlan;

namespace DB.Dao.Interfaces
{
    public interface IStudyPlanForClassDao : IBaseDao<StudyPlanForClass>
    {
        IList<StudyPlanForClass> GetStudyPlans(long studyPlanId);
        IList<DtoSubjectHours> GetSubjHoursList(long studyPlanForClassId);
        void Delete(long studyPlanForClassId);
    }
}
