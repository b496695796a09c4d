/*
 * Maps a worker's taught subjects and education onto the categories the Rik83 report counts.
 * GetRik83SubjectType picks the subject with the most hours and checks it against special cases in
 * a fixed order: mathematics, the history and labour groups, foreign language by inner id, then
 * integrated groups. After that it falls back to a lookup table and finally to other subjects.
 * ConvertEducation folds unfinished or general education levels into the smaller set of levels the
 * report distinguishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;

namespace DB.Reports2009.Rik83
{
    internal static partial class Rik83Helper
    {
        /// <summary>
        /// Subjects that all collapse into the single history and social studies category.
        /// </summary>
        private static readonly GroupSubject[] historyAndOthers = new[]
                                                                      {
                                                                          GroupSubject.История,
                                                                          GroupSubject.Обществознание,
                                                                          GroupSubject.История_и_Обществознание
                                                                      };
        /// <summary>
        /// Labour-training subjects reported together under one technology category.
        /// </summary>
        private static readonly GroupSubject[] trud = new[]
                                                                      {
                                                                          GroupSubject.Технология_трудовое_обучение_профессиональное_обучение,
                                                                          GroupSubject.Прикладной_труд
                                                                      };
        /// <summary>
        /// One-to-one mapping consulted only after every special case in GetRik83SubjectType has
        /// been ruled out; any subject absent here is reported as other subjects.
        /// </summary>
        private static readonly IDictionary<GroupSubject, Rik83SubjectType> groupSubject2Rik83SubjectType =
            new Dictionary<GroupSubject, Rik83SubjectType>
                {
                    {GroupSubject.География, Rik83SubjectType.География},
                    {GroupSubject.Графика, Rik83SubjectType.Графика},
                    {GroupSubject.Информатика, Rik83SubjectType.Информатика},
                    {GroupSubject.Искусство_музыка_ИЗО_МХК, Rik83SubjectType.Искусство_музыка_ИЗО_МХК},
                    {GroupSubject.Иностранный_язык, Rik83SubjectType.Иностранный_язык},
                    {GroupSubject.История_Культуры_Карелии, Rik83SubjectType.История_Культуры_Карелии},
                    {GroupSubject.Карелия_7_8, Rik83SubjectType.Карелия_7_8},
                    {GroupSubject.Литература, Rik83SubjectType.Литература},
                    {GroupSubject.Математика, Rik83SubjectType.Математика},
                    {GroupSubject.Начальная_школа, Rik83SubjectType.Начальная_школа},
                    {GroupSubject.Основы_безопасности_жизнедеятельности, Rik83SubjectType.Основы_безопасности_жизнедеятельности},
                    {GroupSubject.Основы_православной_культуры, Rik83SubjectType.Основы_православной_культуры},
                    {GroupSubject.Основы_религии_в_России, Rik83SubjectType.Основы_религии_в_России},
                    {GroupSubject.Построение_карты, Rik83SubjectType.Построение_карты},
                    {GroupSubject.Профильные_предметы_естественнонаучные_дисциплины_биология_химия_физика_экология, Rik83SubjectType.Профильные_предметы_естественнонаучные_дисциплины},
                    {GroupSubject.Профильные_предметы_математика, Rik83SubjectType.Профильные_предметы_математика},
                    {GroupSubject.Профильные_предметы_филология_литература_русский_язык_МХК, Rik83SubjectType.Профильные_предметы_филология},
                    {GroupSubject.Сельскохозяйственный_труд_обработки_земли, Rik83SubjectType.Сельскохозяйственный_труд_обработки_земли},
                    {GroupSubject.Физика, Rik83SubjectType.Физика},
                    {GroupSubject.Физическая_культура, Rik83SubjectType.Физическая_культура},
                    {GroupSubject.Химия, Rik83SubjectType.Химия},
                    {GroupSubject.Социальный_педагог, Rik83SubjectType.Социальный_педагог},
                    {GroupSubject.Педагог_психолог, Rik83SubjectType.Педагог_психолог}
                };

        /// <summary>
        /// Returns a category for the dominant subject, and every path returns a value. The list
        /// must be non-empty, because Aggregate without a seed throws InvalidOperationException on
        /// an empty sequence.
        /// </summary>
        internal static Rik83SubjectType? GetRik83SubjectType(IEnumerable<Rik83SubjectInfo> subjectList)
        {
            // Keeps the entry with more Hours, and on a tie the later element wins, so hours 4, 6,
            // 6 select the third entry.
            Rik83SubjectInfo group =
                subjectList.Aggregate((sh, cur) => sh.Hours > cur.Hours ? sh : cur);
            if (group.GroupSubject == GroupSubject.Математика || group.GroupSubject == GroupSubject.Алгебра)
                return Rik83SubjectType.Математика;
            // Dominant geometry counts as mathematics-with-geometry only when algebra also appears
            // in the list. Geometry alone falls through to the lookup table, which has no entry
            // for it, and so becomes other subjects.
            if ((group.GroupSubject == GroupSubject.Геометрия &&
                 subjectList.Any(t => t.GroupSubject == GroupSubject.Алгебра)) ||
                (group.GroupSubject == GroupSubject.Алгебра &&
                 subjectList.Any(t => t.GroupSubject == GroupSubject.Геометрия)))
                return Rik83SubjectType.Математика_геометрия;
            if (historyAndOthers.Contains(group.GroupSubject))
                return Rik83SubjectType.История_и_обществознание;
            if (trud.Contains(group.GroupSubject))
                return Rik83SubjectType.Технология_трудовое_обучение_профессиональное_обучение;
            // Foreign languages are split by SubjectInnerId: ids 0, 2 and 1 select the three named
            // languages, and any other id selects the remaining-languages category.
            if (group.GroupSubject == GroupSubject.Иностранный_язык)
            {
                if (group.SubjectInnerId == 0)
                    return Rik83SubjectType.Иностранный_язык_англ;
                if (group.SubjectInnerId == 2)
                    return Rik83SubjectType.Иностранный_язык_нем;
                if (group.SubjectInnerId == 1)
                    return Rik83SubjectType.Иностранный_язык_франц;
                return Rik83SubjectType.Иностранный_язык_другие;
            }
            // The integrated-group subject is split by SubjectInnerId. Ids other than 0 and 1 fall
            // through to the table, which has no entry for it, and end up as other subjects.
            if (group.GroupSubject == GroupSubject.__Созд_интегр_группы_для_детей_с_ОВЗ__и_инвалид_и_ины && group.SubjectInnerId == 1)
                return Rik83SubjectType.Индивидуальное_обучение_ребенку_с_ограниченными_возможностями_здоровья;
            if (group.GroupSubject == GroupSubject.__Созд_интегр_группы_для_детей_с_ОВЗ__и_инвалид_и_ины && group.SubjectInnerId == 0)
                return Rik83SubjectType.Обучение_в_классах_выравнивания;
            if (groupSubject2Rik83SubjectType.ContainsKey(group.GroupSubject))
                return groupSubject2Rik83SubjectType[group.GroupSubject];
            return Rik83SubjectType.Другие_предметы;
        }

        /// <summary>
        /// Extension on a nullable education value. A null or any value not listed below yields
        /// Не_указано, because no case matches it and the switch has no default.
        /// </summary>
        public static EducationType ConvertEducation(this EducationType? education)
        {
            switch (education)
            {
                case EducationType.Высшее_непедагогическое:
                case EducationType.Высшее_педагогическое:
                case EducationType.Среднее_специальное_педагогическое:
                case EducationType.Среднее_специальное_непедагогическое:
                case EducationType.Среднее_общее:
                case EducationType.Начальное_профессиональное:
                    return education.Value;

                // Unfinished levels are folded into a neighbouring counted level; for example,
                // unfinished higher pedagogical becomes higher non-pedagogical.
                case EducationType.Незаконченное_высшее_педагогическое:
                    return EducationType.Высшее_непедагогическое;
                case EducationType.Незаконченное_среднее_специальное:
                    return EducationType.Среднее_специальное_непедагогическое;
                case EducationType.Незаконченное_высшее_непедагогическое:
                case EducationType.Среднее_общее_популярно:
                case EducationType.Основное_общее:
                    return EducationType.Среднее_общее;
            }
            return EducationType.Не_указано;
        }
    }
}
