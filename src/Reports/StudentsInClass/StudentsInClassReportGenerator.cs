/*
 * Builds the school's student list report, with up to five optional extra columns chosen by a mask
 * string. Generate counts the '1's in the mask to pick the report type. It then asks CreateQuery
 * for an HQL query whose select and join parts come from varParts and joinParts by mask position,
 * groups the raw rows, and fills each extra column through SelectInfo. Mask positions stay aligned
 * across these steps: the i-th selected position becomes result slot i+5 and extra column i. The
 * base DoGenerate entry always throws.
 */
namespace DB.Reports.StudentsInClass
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Contracts.DTO.Components;
    using Contracts.DTO.Dictionaries;
    using Contracts.DTO.Reports;
    using Contracts.DTO.Reports.StudentsInClass;
    using Contracts.Exceptions;
    using Contracts.Services;
    using Contracts.Utils;

    using DB.Objects;

    using NHibernate;
    using NHibernate.Criterion;


    /// <summary>
    /// Реализует генерацию отчета "Список учеников школы"
    /// </summary>
    public class StudentsInClassReportGenerator : ReportGenerator {
        #region Fields

        /// <summary>
        /// Суффиксы временных переменных для хкл.
        /// </summary>
        private readonly IList<string> varParts = new List<string> { ", docs", ", liveAddress", ", parents", ", deviation", ", sic.Student.Person.BirthDate" };

        /// <summary>
        /// Джойны для хкл.
        /// </summary>
        private readonly IDictionary<int, string> joinParts = new Dictionary<int, string>
                                                               {
                                                                   { 0, " left join sic.Student.Documents docs" },
                                                                   { 1, " left join sic.Student.LiveAddress liveAddress" },
                                                                   { 2, " left join sic.Student.Parents parents" },
                                                                   { 3, " left join sic.Student.Deviation deviation" }
                                                               };

        #endregion

        #region ReportGenerator

        /// <summary>
        /// This generator is driven only through Generate; the base entry point always throws.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year) {
            throw new NotImplementedException("Отчет генерируется другим методом");
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Генерация отчета
        /// </summary>
        /// <param name="schoolClassId">ид. класса.</param>
        /// <param name="sex">пол</param>
        /// <param name="byBirthDate">Ученики с датой рождения в периоде.</param>
        /// <param name="birthPeriod">Период рождения.</param>
        /// <param name="mask">Маска колонок</param>
        public StudentsInClassReportData Generate(long? schoolClassId, Sex? sex, bool byBirthDate, Period birthPeriod, string mask) {
            // The number of extra columns is the count of '1' characters, and any other character
            // leaves that position unselected; mask "10101" gives 3.
            var cols = mask.Count(t => t == '1');
            var now = ContextService.Now; 

            var report = new StudentsInClassReportData
                             {
                                 ReportType = GetReportType(cols)
                             };
            var equerry = this.CreateQuery(schoolClassId, now, sex, byBirthDate, birthPeriod, mask);
            // Slots 0 to 4 hold class type, parallel type, letter, class master name and student
            // name. The left joins to collections can return several rows for one student, so rows
            // are grouped on the info built from these slots. When slot 0 is null, the row is
            // labelled by the parallel in slot 1 and gets no teacher text; a null class master
            // leaves the name empty after the label.
            var query = equerry.List<object[]>()
                .GroupBy(
                    t => new StudentsInClassInfo
                    {
                        SchoolClass = t[0] != null ? string.Format("Класс - {0}{1}", (byte)t[0], t[2]) :
                            string.Format("Параллель - {0}", (byte)t[1]),
                        TeacherFio = t[0] != null ? string.Format(", Классный руководитель - {0}", 
                            (t[3] != null ? ((Fio)t[3]).LongFio : string.Empty)) : string.Empty,
                        StudentFio = ((Fio)t[4]).LongFio
                    });

            // Selected field positions in mask order, so extra column i describes field
            // maskPos[i]; "10101" gives [0, 2, 4].
            var maskPos = GetAllPos(mask);

            report.Table = query
                .Select(
                    t => {
                         t.Key.AddInfo = new string[cols];
                         for (var i = 0; i < cols; i++)
                         {
                             // For "10101", slot 5 holds documents, slot 6 parents and slot 7
                             // birth date.
                             var shifted = i + 5;
                             // Nulls from the left joins are dropped and repeats across the
                             // group's rows removed before formatting; the length check skips rows
                             // shorter than the shifted index.
                             t.Key.AddInfo[i] = SelectInfo(i, maskPos, t.Where(o => o.Length > shifted && o[shifted] != null)
                                 .Select(o => o[shifted]).Distinct().ToList());
                         }

                         return t.Key; })
                .ToList(); 

            return report;
        }

        private static ReportType GetReportType(int cols)
        {
            // Fewer than three columns use the base type, while three or more need a member named
            // with the count, e.g. 4 gives "StudentsInClass_4col"; Enum.Parse throws if no such
            // member exists.
            var reportType = cols < 3 ? "StudentsInClass" : string.Format("StudentsInClass_{0}col", cols); 
            return (ReportType)Enum.Parse(typeof(ReportType), reportType);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Выбирает из результатов запроса информацию для
        /// заполнения дополнительной колонки.
        /// </summary>
        /// <param name="number">Номер добавочной колонки (от 0).</param>
        /// <param name="maskPos">Выбранные для формирования отчета поля.</param>
        /// <param name="info">Информация для колонки.</param>
        /// <returns></returns>
        private string SelectInfo(int number, IList<int> maskPos, IList<object> info) {
            // A column index past the selected positions, or a position above 4, yields an empty
            // string.
            if (maskPos.Count > number) {
                switch (maskPos[number]) {
                    case 0:
                        var docs = info.Cast<StudentDocument>();
                        // A passport is preferred, a birth certificate is used only when no
                        // passport is present, and neither yields the placeholder text.
                        var doc = docs.FirstOrDefault(t => t.DocType == DocumentType.Passport) ?? 
                            docs.FirstOrDefault(t => t.DocType == DocumentType.BirthCert);
                        return doc == null ? "Не заполнен паспорт или свидетельство о рождении" : StringService.ToString(doc);
                    case 1:
                        return info.Count > 0 ? StringService.ToPersonAddressString(info[0]) : "Нет информации об адресе проживания";
                    case 2:
                        var parents = info.Cast<Parent>();
                        // Parents are ordered by descending ParentType and joined with line
                        // breaks; Trim removes the break added before the first entry.
                        var rt = parents.OrderByDescending(
                            t => t.ParentType).Aggregate(string.Empty,
                            (r, n) => r + "\r\n" + StringService.ToString(n)).Trim();
                        return string.IsNullOrEmpty(rt) ? "Нет информации о родителях" : rt;
                    case 3:
                        return info.Count > 0 ? StringService.ToString(info[0]) : "Нет данных о состоянии здоровья";
                    case 4:
                        // The value is the person's birth date, selected without a join, printed
                        // in the current culture's short date format.
                        return info.Count > 0 ? ((DateTime)info[0]).ToShortDateString() : "Нет данных о дате рождения";
                    default:
                        break;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Возвращает запрос для получения информации о классе и обучающихся.
        /// </summary>
        /// <param name="schoolClassId">Ид. школьного класса.
        /// Если равен <code>null</code>, то выбираются все классы.</param>
        /// <param name="onDate">Дата, на которую формируется отчет.</param>
        /// <param name="sex">Фильтр по полу учеников.</param>
        /// <param name="byBirthDate">Признак выбора обучающихся по дате рождения.</param>
        /// <param name="birthPeriod">Период выбора даты рождения.</param>
        /// <param name="mask">Выбранные для формирования отчета поля.</param>
        /// <returns></returns>
        private IQuery CreateQuery(long? schoolClassId, DateTime onDate, Sex? sex, bool byBirthDate, Period birthPeriod, string mask) {
            var queryPartParameters = new Dictionary<string, object>();

            var allMask = GetAllPos(mask);
            // Only five fields exist in varParts, so more than five selected positions are
            // rejected.
            if (allMask.Count > 5) {
                throw new KiasuoException("неверное использование StudentsInClassReportGenerator.DoGenerate - неверный параметр mask");
            }

            // Suffixes follow mask order, which keeps result slots aligned with maskPos in
            // Generate; "10101" appends ", docs, parents, sic.Student.Person.BirthDate".
            var selectPart = allMask.Aggregate(string.Empty, (result, next) => result + varParts[next]);
            // Position 4 (birth date) is reached through sic directly, so it adds no join.
            var joinPart = allMask.Aggregate(string.Empty, (result, next) => result + (joinParts.ContainsKey(next) ? joinParts[next] : string.Empty));

            // The class master is left joined so that classes without one still return rows, with
            // null in slot 3.
            var hqlQuery = string.Format(@"select sic.SchoolClass.ClassType, sic.ClassType, sic.SchoolClass.Letter, cm.Person.Fio, sic.Student.Person.Fio{0}
from StudentInClass sic left join sic.SchoolClass.ClassMaster cm {1}
where sic.Student.OuId = :ouId", selectPart, joinPart);
            queryPartParameters.Add("ouId", ContextService.OuId);

            // За определенный период
            hqlQuery += " and :now between sic.Period.BeginDate and sic.Period.EndDate";
            // Only enrolments whose period includes onDate are returned; between is inclusive at
            // both ends.
            queryPartParameters.Add("now", onDate);

            // Выбор по полу
            if (sex.HasValue) {
                hqlQuery += " and sic.Student.Person.Sex = :sex";
                queryPartParameters.Add("sex", sex.Value);
            }

            // Выбор по дате рождения
            if (byBirthDate) {
                // A missing bound becomes DateTime.MinValue or MaxValue, leaving that side of the
                // birth date range open.
                var begin = birthPeriod.BeginDate.HasValue ? birthPeriod.BeginDate.Value : DateTime.MinValue;
                var end = birthPeriod.EndDate.HasValue ? birthPeriod.EndDate.Value : DateTime.MaxValue;
                hqlQuery += " and sic.Student.Person.BirthDate between :birthBegin and :birthEnd";
                queryPartParameters.Add("birthBegin", begin);
                queryPartParameters.Add("birthEnd", end);
            }

            // Только по выбранному классу
            if (schoolClassId.HasValue) {
                hqlQuery += " and sic.SchoolClass.Id = :scId";
                queryPartParameters.Add("scId", schoolClassId);
            }

            // GroupBy in Generate keeps the order of first appearance, so this sort by class type,
            // letter and family name sets the report's row order.
            hqlQuery += " order by sic.SchoolClass.ClassType, sic.SchoolClass.Letter, sic.Student.Person.Fio.Family";

            var query = session.CreateQuery(hqlQuery);

            // Parameters are bound only once the text is final; each name added above matches the
            // placeholder appended with it.
            foreach (var pair in queryPartParameters) {
                query.SetParameter(pair.Key, pair.Value);
            }

            return query;
        }

        /// <summary>
        /// Возвращает список выбранных арифметических позиций.
        /// </summary>
        /// <param name="mask">Выбранные для формирования отчета поля.</param>
        /// <returns></returns>
        private static IList<int> GetAllPos(string mask) {
            // Collects indexes of '1' characters, e.g. "01001" gives [1, 4]; an empty mask gives
            // an empty list.
            var result = new List<int>();
            for (int i = 0; i < mask.Length; i++) {
                if (mask[i] == '1') {
                    result.Add(i);
                }
            }

            return result;
        }

        #endregion
    }
}
