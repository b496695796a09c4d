/*
 * Reads mark types for lessons through HQL queries on the session. GetForStudyPeriod merges the
 * lesson's stored marks with unsaved entries built from dictionary data for every standard mark it
 * expects, so callers get one entry per standard type plus any custom marks. DictionaryService
 * must be set before that method is called.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.Services;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class MarkTypeDao : BaseDao<MarkType>, IMarkTypeDao
    {
        #region Dependency Properties
        /// <summary>
        /// Injected dependency; GetForStudyPeriod reads it for the text of any standard mark that
        /// has no stored row.
        /// </summary>
        public IDictionaryService DictionaryService {private get; set;}

        #endregion

    public IList<MarkType> GetForStudyPeriod(StudyPeriodType periodType, Lesson lesson)
        {
            // Text and ShortText for each standard mark type, indexed by the enum value.
            var standartMarks = DictionaryService.GetEnum<StandardMarkType,StandardMarkTypeEx>();
            // Marks of the study period, then the three examination marks. If the period's list
            // already holds one of them it appears twice, but the loop below still adds at most
            // one entry per type, because it finds the one it added first.
            List<StandardMarkType> standarts = periodType.MarkTypes().ToList();
            standarts.Add(StandardMarkType.ExaminationAcceptedMark);
            standarts.Add(StandardMarkType.ExaminationNotAcceptedMark);
            standarts.Add(StandardMarkType.ExaminationAbsenceMark);

            // Loads the lesson's marks whose StandardMark is in the list, plus custom marks with
            // no StandardMark. Enum values are passed as bytes for the parameter list.
            var types = session.CreateQuery("from MarkType mt where mt.Lesson = ? and (mt.StandardMark in (:standarts) or mt.StandardMark is null)")
                .SetParameter(0, lesson).SetParameterList("standarts", standarts.ConvertAll(input => (byte) input)).List
                <MarkType>();

            foreach (var standart in standarts)
            {
                var markType = types.FirstOrDefault(obj => obj.StandardMark == standart);
                //если нужного типа отметок нет, добавляем заглушку
                if (markType == null)
                {
                    // Built in memory and never saved: Id is set to -1, and the text comes from
                    // the dictionary entry for the missing standard.
                    markType = new MarkType
                                           {
                                               StandardMark = standart,
                                               Description = standartMarks[standart].Text,
                                               ShortText = standartMarks[standart].ShortText,
                                               Id = -1,
                                               Lesson = lesson
                                           };
                    types.Add(markType);
                }
            }

            return types;
        }

        /// <summary>
        /// UniqueResult returns null when the lesson has no such mark and throws when more than one
        /// row matches.
        /// </summary>
        public MarkType Get(long lessonId, StandardMarkType standardMarkType)
        {
            return
                session.CreateQuery("from MarkType mt where mt.Lesson.Id=:lessonId and mt.StandardMark=:markType").SetParameter("lessonId",lessonId).SetParameter("markType",standardMarkType).UniqueResult<MarkType>();
        }
    }
}
