/*
 * Builds the study-period results report for a set of institutions, a date and a standard mark
 * type. It counts distinct students per class type, loads each student's marks of that type from
 * lessons taught in their group, and sorts students into attested, not-attested (by sickness, with
 * reason, without reason) and grade categories. Generate drives everything: it fixes the period
 * caption, runs both queries, builds one row per dictionary class type, then adds a totals row.
 * DictionaryService must be assigned before Generate, since it supplies the class types and,
 * lazily, the mark-type captions.
 */
namespace DB.Reports.StudyPeriodResult
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Contracts.DTO;
    using Contracts.DTO.Dictionaries;
    using Contracts.DTO.Reports;
    using Contracts.DTO.Reports.StudyPeriodResult;
    using Contracts.Services;
    using Contracts.Utils;
    using Objects;

    /// <summary>
    /// Реализация генератора отчета об итогах периода
    /// </summary>
    public class StudyPeriodResultReportGenerator : ReportGenerator
    {
        #region Поля

        /// <summary>
        /// Детальные типы оценок
        /// </summary>
        private EnumDict<StandardMarkType, StandardMarkTypeEx> markTypes;

        #endregion

        #region Свойства

        /// <summary>
        /// Словарь
        /// </summary>
        public IDictionaryService DictionaryService { private get; set; }

        #endregion

        #region Методы

        /// <summary>
        /// Сгенерировать данные отчета
        /// </summary>
        /// <param name="notVerifiedOuList">Не проверенные учреждения</param>
        /// <param name="year">Год</param>
        /// <returns>Данные отчета</returns>
        protected override DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            // The base path taking unverified institutions and a study year is not supported here;
            // the report is produced only through Generate.
            throw new NotImplementedException("Отчет генерируется другим методом");
        }

        /// <summary>
        /// Сгенерировать данные отчета
        /// </summary>
        /// <param name="ouList">Список учреждений</param>
        /// <param name="date">Дата</param>
        /// <param name="standardMarkType">Тип стандартной отметки</param>
        /// <returns>Данные отчета</returns>
        public StudyPeriodResultReportData Generate(IList<Ou> ouList, DateTime date, StandardMarkType standardMarkType)
        {
            // The caption is built before any query, so an unsupported mark type throws
            // ArgumentOutOfRangeException without touching the database.
            StudyPeriodResultReportData result = new StudyPeriodResultReportData { StudyPeriod = GetPeriodString(standardMarkType) };

            // The same institution ids restrict both the student count query and the marks query.
            List<long> ous = ouList.Select(t => t.Id).ToList();

            // These counts become each row's Total, the denominator for both percentages. They
            // include students who have no marks of this type.
            IDictionary<ClassType, int> studentsCounts = GetSICCounts(ous, date);

            // Вариации по распределению оценок
            var marksInfo = session.CreateQuery(@"
select sicg.StudentInClass.ClassType, sicg.StudentInClass.Student.Id, sm.Mark
from StudentMark sm, StudentInClassGroup sicg, LessonsInGroup lig
where
sm.MarkType.StandardMark=:markType
and sm.MarkType.Lesson.LessonType=:lessonType
and :date between sicg.StudentInClass.Period.BeginDate and sicg.StudentInClass.Period.EndDate
and sicg.StudentInClass.Student.OuId in (:ous)
and sm.Student=sicg.StudentInClass.Student
and lig.Lesson=sm.MarkType.Lesson
and lig.Group=sicg.Group
")
                     .SetParameter("date", date)
                     .SetParameterList("ous", ous)
                     .SetParameter("lessonType", LessonType.Lesson)
                     .SetParameter("markType", standardMarkType)
                     .List<object[]>()
                     .GroupBy(t => (ClassType)t[0])
                     .ToDictionary(
                         t => t.Key,
                         t => t
                                  .GroupBy(o => (long)o[1])
                                  .Select(s => s.Select(p => (MarkValue)p[2])));

            // marksInfo maps class type to one mark sequence per student, merging that student's
            // marks across all their groups. Students without any matching mark are absent, so
            // every sequence is non-empty. The sequences are deferred projections, re-enumerated
            // by each predicate below.
            result.Info = new List<StudyPeriodResultInfo>();

            // One row is produced per class type known to the dictionary, in its order. Marks for
            // class types outside it are ignored.
            foreach (ClassTypeEx ct in DictionaryService.GetEnum<ClassType, ClassTypeEx>())
            {
                // A class type with no current students gets Total 0 rather than a missing-key
                // error.
                StudyPeriodResultInfo info = new StudyPeriodResultInfo
                                                 {
                                                     ClassType = ct.Key.GetClassText(),
                                                     Total = studentsCounts.ContainsKey(ct.Key) ? studentsCounts[ct.Key] : 0
                                                 };

                // Without marks the row keeps zero counts and zero percentages.
                if (marksInfo.ContainsKey(ct.Key))
                {
                    IEnumerable<IEnumerable<MarkValue>> marks = marksInfo[ct.Key];

                    // The not-passed categories are mutually exclusive, with priority
                    // without-reason, then sickness, then with-reason. Students5 and Students4 are
                    // disjoint because Students4 requires a Four.
                    info.Attest = marks.Count(IsAttest);
                    info.NotPassedBySickness = marks.Count(IsNotPassedBySickness);
                    info.NotPassedWithoutReason = marks.Count(IsNotPassedWithoutReason);
                    info.NotPassedWithReason = marks.Count(IsNotPassedWithReason);
                    info.Students5 = marks.Count(IsStudent5);
                    info.Students4 = marks.Count(IsStudent4);
                    info.Students2 = marks.Count(IsStudent2);

                    // Percentages need the counts above, so they are computed only after all
                    // categories are filled.
                    CalcProgressPercent(info);
                    CalcQualityPercent(info);
                }

                result.Info.Add(info);
            }

            // The totals row sums counts over all class-type rows.
            result.Total = new StudyPeriodResultInfo();
            foreach (StudyPeriodResultInfo info in result.Info)
            {
                result.Total.Total += info.Total;
                result.Total.Attest += info.Attest;
                result.Total.NotPassedBySickness += info.NotPassedBySickness;
                result.Total.NotPassedWithReason += info.NotPassedWithReason;
                result.Total.NotPassedWithoutReason += info.NotPassedWithoutReason;
                result.Total.Students5 += info.Students5;
                result.Total.Students4 += info.Students4;
                result.Total.Students2 += info.Students2;
                // The summed percentages are overwritten just below.
                result.Total.ProgressPercent += info.ProgressPercent;
                result.Total.QualityPercent += info.QualityPercent;
            }

            // Total percentages are recomputed from pooled counts, not averaged. For example, rows
            // 10/10 and 0/90 give a pooled 10%, not 50%.
            CalcProgressPercent(result.Total);
            CalcQualityPercent(result.Total);

            return result;
        }

        /// <summary>
        /// Progress is the share of students without a no-reason absence and without a Two.
        /// Example: Total 25, NotPassedWithoutReason 1, Students2 4 gives 100*20/25 = 80. The
        /// multiplication is integer before the cast to double.
        /// </summary>
        private static void CalcProgressPercent(StudyPeriodResultInfo line)
        {
            if (line.Total != 0)
                line.ProgressPercent = Contracts.Utils.Utils.Truncate((double)(100 * (line.Total - line.NotPassedWithoutReason - line.Students2)) / line.Total);
            else
                line.ProgressPercent = 0;
        }

        /// <summary>
        /// Quality excludes excused non-attestation from the denominator. Example: Total 25,
        /// sickness 2, with reason 3 gives 20; Students5 5 plus Students4 7 gives 100*12/20 = 60. A
        /// zero denominator yields 0.
        /// </summary>
        private static void CalcQualityPercent(StudyPeriodResultInfo line)
        {
            var total = line.Total - line.NotPassedBySickness - line.NotPassedWithReason;
            if (total != 0)
                line.QualityPercent = Contracts.Utils.Utils.Truncate((double)(100 * (line.Students5 + line.Students4)) / total);
            else
                line.QualityPercent = 0;
        }

        #region Определение типа учащегося

        // Аттестован
        private static bool IsAttest(IEnumerable<MarkValue> marks)
        {
            // A student with any Two or any not-passed mark is not attested.
            return
                !marks.Contains(MarkValue.Two)
                && !marks.Contains(MarkValue.NotPassedNoReason)
                && !marks.Contains(MarkValue.NotPassedBySickness)
                && !marks.Contains(MarkValue.NotPassedWithReason);
        }

        // Не аттестован по болезни
        private static bool IsNotPassedBySickness(IEnumerable<MarkValue> marks)
        {
            // A no-reason mark takes precedence, so a student with both counts only under
            // without-reason.
            return marks.Contains(MarkValue.NotPassedBySickness) && !marks.Contains(MarkValue.NotPassedNoReason);
        }

        // Не аттестован без уважительной причины
        static bool IsNotPassedWithoutReason(IEnumerable<MarkValue> marks)
        {
            // Any single no-reason mark suffices, whatever else the student has.
            return marks.Contains(MarkValue.NotPassedNoReason);
        }

        // Не аттестован по уважительной причине
        static bool IsNotPassedWithReason(IEnumerable<MarkValue> marks)
        {
            // Counted only when neither a no-reason nor a sickness mark is present.
            return marks.Contains(MarkValue.NotPassedWithReason)
                   && !marks.Contains(MarkValue.NotPassedNoReason)
                   && !marks.Contains(MarkValue.NotPassedBySickness);
        }

        // Отличник
        static bool IsStudent5(IEnumerable<MarkValue> marks)
        {
            // The sequence is never empty here, so All cannot be vacuously true. Five2 counts as a
            // five.
            return marks.All(t => t == MarkValue.Five || t == MarkValue.Five2);
        }

        // Хорошист
        static bool IsStudent4(IEnumerable<MarkValue> marks)
        {
            // Every mark must be Five, Five2 or Four, with at least one Four. For example, {Five,
            // Four} qualifies but {Five, Five2} does not.
            return marks.Count(t => t == MarkValue.Five || t == MarkValue.Four || t == MarkValue.Five2) == marks.Count() && marks.Contains(MarkValue.Four);
        }

        // Двоечник
        static bool IsStudent2(IEnumerable<MarkValue> marks)
        {
            // A Two counts only when the student has no not-passed mark, so such students fall
            // into the not-passed categories instead.
            return marks.Contains(MarkValue.Two)
                   && !marks.Contains(MarkValue.NotPassedNoReason)
                   && !marks.Contains(MarkValue.NotPassedBySickness)
                   && !marks.Contains(MarkValue.NotPassedWithReason);
        }

        #endregion

        /// <summary>
        /// Получить словарь с классом бывания и количеством учащихся в нем
        /// </summary>
        /// <param name="ous">Список учреждений</param>
        /// <param name="date">Дата</param>
        /// <returns>Словарь с классом бывания и количеством учащихся в нем</returns>
        private IDictionary<ClassType, int> GetSICCounts(List<long> ous, DateTime date)
        {
            // Counts distinct students whose class assignment period contains the date. Class
            // types with no students are absent from the result. Convert.ToInt32 accepts whatever
            // numeric type the count comes back as.
            return session.CreateQuery(@"
select sic.ClassType, count(distinct sic.Student.Id)
from StudentInClass sic
where
:date between sic.Period.BeginDate and sic.Period.EndDate
and sic.Student.OuId in (:ous)
group by sic.ClassType
")
                     .SetParameter("date", date)
                     .SetParameterList("ous", ous)
                     .List<object[]>()
                     .ToDictionary(t => (ClassType)t[0], t => Convert.ToInt32(t[1]));

        }

        /// <summary>
        /// Возвращает строку учебного периода
        /// </summary>
        /// <param name="standardMarkType">Тип оценки</param>
        /// <returns>Строка учебного периода</returns>
        private string GetPeriodString(StandardMarkType standardMarkType)
        {
            // The year text comes from the context's study year, not from the report date.
            string year = ContextService.StudyYear.YearText;

            if (standardMarkType == StandardMarkType.Year)
                return string.Format("{0} учебный год", year);

            // These period kinds use the mark type's dictionary caption followed by the year. Any
            // other mark type reaches the throw below.
            if (standardMarkType.IsQuarter() || standardMarkType.IsTrimestr() || standardMarkType.IsSemester() || standardMarkType.IsItog())
                return string.Format("{0} {1}", MarkTypes[standardMarkType].Text, year);

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Детальные типы оценок
        /// </summary>
        private EnumDict<StandardMarkType, StandardMarkTypeEx> MarkTypes
        {
            get
            {
                // Loaded on first use and cached for this instance's lifetime.
                if (markTypes == null)
                {
                    markTypes = DictionaryService.GetEnum<StandardMarkType, StandardMarkTypeEx>();
                }

                return markTypes;
            }
        }

        #endregion
    }
}
