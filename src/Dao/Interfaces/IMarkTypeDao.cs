/*
 * Base DAO for MarkType, plus a list for a study period type and lesson, and a single MarkType by
 * lesson id and StandardMarkType.
 */
using System.Collections.Generic;

using DB.Objects;
using Contracts.DTO.Dictionaries;

namespace DB.Dao.Interfaces
{
    public interface IMarkTypeDao : IBaseDao<MarkType>
    {
        IList<MarkType> GetForStudyPeriod(StudyPeriodType periodType, Lesson lessonId);
        MarkType Get(long lessonId, StandardMarkType standardMarkType);
    }
}
