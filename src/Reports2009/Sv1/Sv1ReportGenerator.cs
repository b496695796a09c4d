/*
 * Builds the Sv1 statistical report for a list of schools (Ou) and a study year. Only schools with
 * a filled passport are used. Their classes for the year are loaded once into a map, and the table
 * builders below share that map. Tables 1–7 and 10 cover all of these schools. The list is then
 * narrowed to evening schools that have a study plan for the year, and tables 8 and 9 are built
 * from that narrower list. Figures come from HQL queries on the inherited session, from DAOs and
 * from per-school properties, and the Rik83 and D4 generators are reused to build tables 10 and 8.
 */
namespace DB.Reports2009.Sv1
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Contracts;
    using Contracts.DTO;
    using Contracts.DTO.Dictionaries;
    using Contracts.DTO.Reports2009;
    using Contracts.DTO.Reports2009.Rik83;
    using Contracts.DTO.Reports2009.Sv1;
    using Contracts.Services;
    using Contracts.Utils;
    using DB.Dao.Interfaces;
    using DB.Objects;
    using DB.Objects.Orders;
    using DB.Objects.Orders.StudentOrders;
    using DB.Reports2009.D4;
    using DB.Reports2009.Rik83;
    using NHibernate;

    public partial class Sv1ReportGenerator : Report2009Generator
    {
        //Загружаем названия языков, чтобы не парсить каждый раз из словаря
        private IDictionary<string, LanguageType> langTypes;

        /// <summary>
        /// Study forms counted on the non-evening side of order-based queries; AddEvening binds
        /// this array when its evening flag is false.
        /// </summary>
        readonly EducationFormType[] dayTypes = { EducationFormType.DayType, EducationFormType.NightType };
        /// <summary>
        /// Study forms counted on the evening side of order-based queries; AddEvening binds this
        /// array when its evening flag is true.
        /// </summary>
        readonly EducationFormType[] eveningTypes = { EducationFormType.EveningPartTimeType, EducationFormType.EveningFullTimeType };
        /// <summary>
        /// Graduate document types that HasFullAttestat treats as a full certificate; any type not
        /// listed here does not count.
        /// </summary>
        private static readonly GraduateDocumentType[] fullAttestats = {
                                                                     GraduateDocumentType.AttestatWithAdvancedLevelStudy,
                                                                     GraduateDocumentType.CertificateAboutSecondaryEducation1,
                                                                     GraduateDocumentType.CertificateAboutSecondaryEducation2,
                                                                     GraduateDocumentType.CertificateAboutSecondaryEducation3,
                                                                     GraduateDocumentType.CertificateAboutSecondaryEducation4
                                                                 };


        #region Injections

        /// <summary>
        /// The dependencies are set from outside, and their getters are private, so only this class
        /// reads them; each must be set before a report is generated.
        /// </summary>
        public IStudentInClassDao StudentInClassDao { private get; set; }
        public IWorkerDao WorkerDao { private get; set; }
        public IDictionaryService DictionaryService { private get; set; }
        public IOuPropertyDao OuPropertyDao { private get; set; }
        public IOrderDao OrderDao { private get; set; }
        public IStudentInOuDao StudentInOuDao { private get; set; }
        public ISchoolClassDao SchoolClassDao { private get; set; }
        public IStudentDao StudentDao { private get; set; }
        public IStudyPlanDao StudyPlanDao { private get; set; }
        public IReportService ReportService { private get; set; }

        #endregion

        /// <summary>
        /// Sets the report type after CollectInfo returns, so even the early empty result (no
        /// school with a filled passport) is tagged as Sv1.
        /// </summary>
        protected override Contracts.DTO.Reports.DtoReport DoGenerate(IList<Ou> ouList, StudyYear year, System.DateTime date)
        {
            Contracts.DTO.Reports.DtoReport report = CollectInfo(ouList, year, date);
            report.ReportType = ReportType.Sv1;
            return report;
        }

        /// <summary>
        /// Составляет отчет СВ-1
        /// </summary>
        /// <param name="ouList">Список ОУ</param>
        /// <param name="year">Учебный год</param>
        /// <param name="date">Дата</param>
        /// <returns>Отчет</returns>
        private Contracts.DTO.Reports.DtoReport CollectInfo(IList<Ou> ouList, StudyYear year, System.DateTime date)
        {
            // The language map is cached on the instance and reused by later reports; ToDictionary
            // throws if two language entries share the same Text.
            if (langTypes == null)
            {
                langTypes = DictionaryService.GetStrings<LanguageType>().ToDictionary(t => t.Text);
            }

            //результат
            DtoSv1Report result = new DtoSv1Report
            {
                StudyYear = year.ToDto(),
                PrevYear = StudyYearDao.GetYearForNumber(year.YearNumber - 1)?.ToDto()
            };

            //Дабы не мучиться с отбором ОУ далее, тут создаем список, и будем его фильтровать
            List<Ou> innerOu = new List<Ou>();
            //1.Список ОУ с заполненными паспортными данными
            var classesInOuTmp = new Dictionary<Ou, IList<SchoolClass>>();
            // Schools without a filled passport are dropped here and appear in no table at all.
            foreach (var ou in ouList.Where(t => t.IsPassportFilled()))
            {
                // One query per school loads every class whose study plan belongs to that school
                // and the report year; later table builders index this map by school, so each kept
                // school must be a key.
                classesInOuTmp.Add(ou, session.CreateQuery("from SchoolClass cl where cl.StudyPlan.Ou.Id = ? and cl.StudyPlan.StudyYear.Id = ?")
                            .SetParameter(0, ou.Id)
                            .SetParameter(1, result.StudyYear.Id)
                            .List<SchoolClass>());
                innerOu.Add(ou);
            }
            // With no eligible school, the result carries only StudyYear and PrevYear. PrevYear is
            // null when no year with number YearNumber - 1 exists, and the table builders handle
            // that case (GetBadStudents, for example, then returns an empty list).
            if (innerOu.Count == 0)
            {
                return result;
            }

            //2.
            FillTable1And2(result, innerOu, date, classesInOuTmp);
            // Tables 3–7 use the full passport-filled list; they must run before innerOu is
            // narrowed below.
            result.Table3 = FillTable3(innerOu, result.StudyYear, result.PrevYear, classesInOuTmp);
            result.Table4 = FillTable4(innerOu, result.PrevYear);
            result.Table5 = FillTable5(innerOu, year);
            result.Table6 = FillTable6(innerOu, year, classesInOuTmp);
            result.Table7 = FillTable7(innerOu, result.PrevYear);
            // The lambda decides how each worker enters table 10. Workers of evening schools pass
            // through unchanged. Other workers pass only if they teach a lesson in a Ukp class on
            // the report date, and they are then flagged as SecondaryJob. All other workers get
            // null.
            result.Table10 = (DtoRik83Report)ReportService.GetReportGenerator<Rik83ReportGenerator>(ReportType.Rik83).GenerateForSv1(
                innerOu,
                year,
                date,
                w =>
                {
                    if (w.OuInfo.OuClass.IsEveningSchool())
                    {
                        return w;
                    }
                    // IsUkpTeacher runs one count query per worker who is not in an evening
                    // school.
                    if (IsUkpTeacher(w.Id, date))
                    {
                        w.SecondaryJob = true;
                        return w;
                    }
                    return null;
                });
            // From here on, only evening schools with a study plan for the year remain, so tables
            // 8 and 9 cover fewer schools than the earlier tables.
            innerOu = innerOu.Where(t => t.IsEveningSchool && StudyPlanDao.IsStudyPlanExist(t.Id, result.StudyYear.Id)).ToList(); //Новый фильтр ОУ
            // Table 8 reuses the line builder of the D4 generator, fed with the narrowed school
            // list.
            var osh = ReportService.GetReportGenerator<D4Report2009Generator>(ReportType.D4);
            result.Table8 = osh.GenerateTableLines(innerOu, date, year.Id);
            result.Table9 = FillTable9(innerOu, result.StudyYear.Id);
            return result;
        }

        /// <summary>
        /// True when the worker teaches at least one lesson in a group whose class has a Ukp set
        /// and whose class period contains the date. Distinct lessons are counted, so one lesson
        /// shared by several groups counts once.
        /// </summary>
        private bool IsUkpTeacher(long workerId, DateTime date)
        {
            string hql =
                @"
select count(distinct lig.Lesson.Id)
from LessonsInGroup lig
where lig.Lesson.Teacher.Id=:workerId
and :date between lig.Group.SchoolClass.Period.BeginDate and lig.Group.SchoolClass.Period.EndDate
and lig.Group.SchoolClass.Ukp is not null";
            // The count comes back boxed, so Convert.ToInt32 is used to unbox it before comparing
            // with zero.
            return Convert.ToInt32(session.CreateQuery(hql)
                .SetParameter("workerId", workerId)
                .SetParameter("date", date)
                .UniqueResult()) > 0;
        }


        /// <summary>
        /// Заполняет таблицу 3 отчета
        /// </summary>
        /// <param name="ouList">список ОУ</param>
        /// <param name="studyYear">текущий учебный год</param>
        /// <param name="prevYear">прошедший учебный год</param>
        /// <param name="classesInOu">классы в ОУ</param>
        /// <returns>Таблица 3</returns>
        private DtoSv1Table3 FillTable3(IList<Ou> ouList, DtoStudyYear studyYear, DtoStudyYear prevYear, Dictionary<Ou, IList<SchoolClass>> classesInOu)
        {
            // The line order is relied on by index below: indexes 0–4 are computed from classes,
            // index 6 sums indexes 3–5, and index 7 sums indexes 0–2 and 6.
            DtoSv1Table3 result = new DtoSv1Table3
            {
                Lines = new List<DtoSv1Table3Line>
                {
                     new DtoSv1Table3Line("01", "1-4 классы")
                    ,new DtoSv1Table3Line("02", "5-8 классы")
                    ,new DtoSv1Table3Line("03", "9 класс")
                    ,new DtoSv1Table3Line("04", "10 класс", DtoSv1Table3LineType.Common)
                    ,new DtoSv1Table3Line("05", "11-12 классы")
                    ,new DtoSv1Table3Line("06", "13-16 классы", DtoSv1Table3LineType.Extern)
                    ,new DtoSv1Table3TotalLine("07", "Итого 10-12 (13-16) классы (сумма строк 04-06)")
                    ,new DtoSv1Table3TotalLine8("08", "Всего (сумма строк 01-03,07")
                }
            };

            // Classes from evening schools, plus evening classes from other schools, grouped by
            // class type (grade) so that each table line can pick the grades it covers.
            var eveningClasses = new Dictionary<ClassType, IList<SchoolClass>>();

            foreach (Ou ou in ouList)
            {
                bool hasEveningClasses = false;
                foreach (var sc in classesInOu[ou])
                {
                    // Every class of the school is checked here, so one evening class is enough
                    // for a day school to contribute its characteristics.
                    hasEveningClasses = hasEveningClasses || sc.IsEveningClass();
                    if (ou.IsEveningSchool || sc.IsEveningClass())
                    {
                        if (!eveningClasses.ContainsKey(sc.ClassType))
                        {
                            eveningClasses.Add(sc.ClassType, new List<SchoolClass>());
                        }
                        eveningClasses[sc.ClassType].Add(sc);
                    }
                }
                // Characteristic totals are summed once per qualifying school, whatever its number
                // of classes.
                if (ou.IsEveningSchool || hasEveningClasses)
                {
                    AddTable3Characteristics(ou, result, studyYear);
                }
            }


            for (int i = 0; i < 5; i++)
            {
                CalculateSv1Table3Line(result.Lines[i], eveningClasses, studyYear, prevYear);
            }
            var line7 = (DtoSv1Table3TotalLine)result.Lines[6];
            foreach (int i in new[] { 3, 4, 5 })
            {
                var lin = result.Lines[i];
                line7.AddLine(lin);
            }

            var line8 = (DtoSv1Table3TotalLine)result.Lines[7];
            foreach (int i in new[] { 0, 1, 2, 6 })
            {
                var lin = result.Lines[i];
                line8.AddLine(lin);
            }

            return result;
        }

        /// <summary>
        /// Во всех 7 строках таблицы 3 в графе 4 для ОУ с вечерними классами должны
        /// быть заполнены поля СВ-3
        /// </summary>
        /// <param name="ou">ОУ</param>
        /// <param name="result">Таблица 3</param>
        /// <param name="studyYear">текущий учебный год</param>
        private void AddTable3Characteristics(Ou ou, DtoSv1Table3 result, DtoStudyYear studyYear)
        {
            // Each property is read for the current study year; a missing property adds 0 through
            // GetPropertyAsInt.
            result.FinishedCommonEarlier += GetPropertyAsInt(ou.Id, OuPropertyType.FinishedCommonEarlier, studyYear.Id);
            result.FinishedCommonLastYear += GetPropertyAsInt(ou.Id, OuPropertyType.FinishedCommonLastYear, studyYear.Id);
            result.FinishedEveningEarlier += GetPropertyAsInt(ou.Id, OuPropertyType.FinishedEveningEarlier, studyYear.Id);
            result.FinishedEveningLastYear += GetPropertyAsInt(ou.Id, OuPropertyType.FinishedEveningLastYear, studyYear.Id);
            result.InVillages += GetPropertyAsInt(ou.Id, OuPropertyType.StudyingInVillage, studyYear.Id);
            result.StudiedCommonLastYear += GetPropertyAsInt(ou.Id, OuPropertyType.StudyingInCommonLastYear, studyYear.Id);
            result.SessionModeStudents += GetPropertyAsInt(ou.Id, OuPropertyType.StudyingInJump, studyYear.Id);
            result.StudyingInYoungGroups += GetPropertyAsInt(ou.Id, OuPropertyType.StudyingInMiddleGroups, studyYear.Id);
        }

        /// <summary>
        /// Reads one school property as an integer; a missing property gives 0 instead of an error.
        /// </summary>
        private int GetPropertyAsInt(long ouId, OuPropertyType propType, long studyYearId)
        {
            OuProperty prop = OuPropertyDao.GetForOuPropertyType(ouId, propType, studyYearId);
            if (prop == null)
            {
                return 0;
            }
            return prop.GetDataAsInt();
        }

        /// <summary>
        /// Like GetPropertyAsInt, but the trimmed text "да" gives 1. This lets yes/no flag
        /// properties and numeric ones be read the same way, as FillSquareAndClassrooms does.
        /// </summary>
        private double GetPropertyAsDouble(long ouId, OuPropertyType propType, long studyYearId)
        {
            OuProperty prop = OuPropertyDao.GetForOuPropertyType(ouId, propType, studyYearId);
            if (prop == null)
            {
                return 0D;
            }
            if (prop.OuData.Trim() == "да")
            {
                return 1;
            }
            return prop.GetDataAsDouble();
        }

        /// <summary>
        /// Заполняем строку таблицы 3
        /// </summary>
        /// <param name="line">строка</param>
        /// <param name="allClasses">все классы</param>
        /// <param name="studyYear">текущий учебный год</param>
        /// <param name="prevYear">прошедший учебный год</param>
        public virtual void CalculateSv1Table3Line(DtoSv1Table3Line line, Dictionary<ClassType, IList<SchoolClass>> allClasses, DtoStudyYear studyYear, DtoStudyYear prevYear)
        {
            // The helper maps each line number to the class types (grades) it covers; the line
            // number must be a key there.
            IList<ClassType> classTypes = Sv1Helper.Table3LinesToClassTypes[line.LineNumber];
            // These are the distinct ids of the schools that own at least one selected class of
            // these grades; they limit both the repeater query and the student query.
            List<long> ouIds = allClasses.Where(t => classTypes.Contains(t.Key)).Select(t => t.Value).SelectMany(c => c, (c, cc) => cc.StudyPlan.Ou.Id).Distinct().ToList();

            // Repeaters are looked up once per line and tested per student below.
            IList<long> badStudents = this.GetBadStudents(ouIds, prevYear);

            //Получаем всех учеников в этих классах так, чтобы они ходили на занятия именно в этом классе
            IList<StudentInClass> students = classTypes.Count > 0 ? StudentInClassDao.GetStudentsInClass(classTypes, studyYear.BeginDate, ouIds) : new List<StudentInClass>();
            IEnumerable<SchoolClass> classes = allClasses.Where(t => classTypes.Contains(t.Key)).Select(t => t.Value).SelectMany(c => c, (c, cc) => cc);
            // Drops enrollments from classes outside this line's selection but keeps enrollments
            // with no class.
            students = students.Where(t => classes.Contains(t.SchoolClass) || t.SchoolClass == null).ToList();
            foreach (var sc in classes)
            {
                // Class sizes are counted as of the start of the study year. A class of any other
                // study form (e.g. EveningPartTimeType) adds to neither the correspondence nor the
                // internal columns.
                var count = StudentInClassDao.GetCountStudentsInClass(sc.Id, studyYear.BeginDate);
                if (sc.EducationFormType == EducationFormType.Correspondence)
                {
                    line.ClassesByCorrespondence += 1;
                    line.StudentsByCorrespondenceNum += count;
                }
                var uu = new[] { EducationFormType.EveningFullTimeType, EducationFormType.NightType, EducationFormType.DayType };
                if (uu.Contains(sc.EducationFormType))
                {
                    line.InternalClasses += 1;
                    line.InternalStudents += count;
                }
            }

            // Columns 13–15 count enrollment rows, not distinct students, so a student with two
            // matching enrollments counts twice.
            foreach (StudentInClass stInCls in students)
            {
                #region 13
                if (badStudents.Contains(stInCls.Student.Id))
                {
                    line.SecondYearStudents += 1;
                }
                #endregion
                
                #region 14
                // On the Extern line itself, extern students are not counted again in column 14.
                if (stInCls.StudyType == StudyType.Extern && line.LineType != DtoSv1Table3LineType.Extern)
                {
                    line.ExternStudentsNum += 1;
                }
                #endregion
                
                #region 15
                if (stInCls.StudyType == StudyType.Individual)
                {
                    line.IndividualStudents += 1;
                }
                #endregion
            }
            // Example: two day classes of 20 and 25 students, one correspondence class of 10 and 3
            // extern enrollments give 3 + 45 + 10 = 58. Individual students and repeaters are not
            // added to this total.
            line.TotalStudentsNum = line.ExternStudentsNum + line.InternalStudents + line.StudentsByCorrespondenceNum;
        }

        /// <summary>
        /// Заполняет графу 13 таблицы 3
        /// </summary>
        /// <param name="ouIds"> идентификаторы ОУ </param>
        /// <param name="prevYear"> учебный год для отчета СВ-1 </param>
        /// <returns> студенты, для которых в графе 13 таблицы 3 будет выставлен признак </returns>
        private IList<long> GetBadStudents(IList<long> ouIds, DtoStudyYear prevYear)
        {
            // Without schools or a previous year there is nothing to match, and this check also
            // keeps the query from running with an empty id list.
            if (ouIds == null || ouIds.Count == 0 || prevYear == null)
            {
                return new List<long>();
            }
            string hql =
                @"select distinct sto.Student.Id 
from StudentToOrder sto
where sto.Order.OrderInfo.Ou.Id in (:ouIds) and
sto.Order.OrderInfo.OrderType=:orderType and
sto.Order.OrderInfo.CancelledBy is null and
sto.Order.OrderInfo.OrderDate between :from and :to";

            // A student counts as a repeater when the previous year holds an order of type
            // StudentOstavlenNaVtoroyGod for them that has not been cancelled.
            return session.CreateQuery(hql)
                .SetParameterList("ouIds", ouIds.ToArray())
                .SetParameter("from", prevYear.BeginDate)
                .SetParameter("to", prevYear.EndDate)
                .SetParameter("orderType", OrderType.StudentOstavlenNaVtoroyGod)
                .List<long>();
        }

        /// <summary>
        /// Данные для первой таблицы ОСХ1. Вспомогательная функция
        /// </summary>
        /// <param name="lastYear">Прошедший учебный год</param>
        /// <param name="ouList">список ОУ</param>
        /// <returns>Данные для первой таблицы ОСХ1</returns>
        public DtoOsh1Table2Sv1Table4Data GetOsh1Table2Data(DtoStudyYear lastYear, IList<Ou> ouList)
        {
            // Both wrappers call the shared builder and differ only in the boolean passed to it:
            // false here, true for table 4 of this report.
            return GetOsh1Table2Sv1Table4Data(lastYear, ouList, false);
        }

        private DtoOsh1Table2Sv1Table4Data GetSv1Table4Data(DtoStudyYear lastYear, IList<Ou> ouList)
        {
            return GetOsh1Table2Sv1Table4Data(lastYear, ouList, true);
        }

        /// <summary>
        /// Binds the eduFormTypes and ouClass parameters that both order-based queries reference;
        /// each of those queries must call this before it executes.
        /// </summary>
        private void AddEvening(IQuery query, bool evening)
        {
            query.SetParameterList("eduFormTypes", evening ? eveningTypes : dayTypes);
            query.SetParameter("ouClass", OuClass.EveningCommonEducation);
        }

        /// <summary>
        /// Counts distinct students with an uncancelled order of one of the given types that is
        /// dated within the study year and within one of their class enrollment periods. Correction
        /// classes are excluded.
        /// </summary>
        private int GetStudentCountByOrderTypes(long[] ouIds, DtoStudyYear studyYear, bool evening, params OrderType[] orderTypes)
        {
            // The comparison sign is built into the text, so one query covers both directions.
            // With evening set, students without a class count only for schools whose class equals
            // the ouClass parameter, the evening school class (as in Ou.IsEveningSchool); otherwise
            // only for schools whose class differs. Students who have a class are selected by its
            // study form.
            string hql = $@"select count(distinct sto.Student.Id)
from StudentToOrder sto, StudentInClass sic left join sic.SchoolClass sc
where sto.Order.OrderInfo.CancelledBy is null and
sic.Student.Id = sto.Student.Id and
(sc is null or sc.CorrectionType is null) and
sto.Order.OrderInfo.OrderDate between :beginYear and :endYear and 
(sto.Order.OrderInfo.OrderDate between sic.Period.BeginDate and sic.Period.EndDate) and
sto.Order.OrderInfo.OrderType in (:types) and
sto.Order.OrderInfo.Ou.Id in (:ouIds) and 
(sc is null and sto.Order.OrderInfo.Ou.Passport.OuClass{(evening ? "=" : "<>")}:ouClass or sc.EducationFormType in (:eduFormTypes))";
            // The query is not run until AddEvening has bound the two remaining parameters.
            var sqlQuery = session.CreateQuery(hql)
                            .SetParameterList("ouIds", ouIds)
                            .SetParameterList("types", orderTypes)
                            .SetParameter("beginYear", studyYear.BeginDate)
                            .SetParameter("endYear", studyYear.EndDate);
            AddEvening(sqlQuery, evening);
            return Convert.ToInt32(sqlQuery.UniqueResult());
        }


        /// <summary>
        /// Returns the year's enrollments in the given schools' non-correction classes that have a
        /// leaving order, with that order fetched in the same query. Here the match on the order's
        /// school class applies whether or not the class form matches, because it is joined by a
        /// plain or.
        /// </summary>
        private IList<StudentInClass> GetStudentsInClassWithOrderOut(long[] ouIds, long yearId, bool evening)
        {
            //<> вместо !=, т.к. сломался разбор последней после 3й версии NHibernate
            string hql = $@"select sic from StudentInClass as sic 
                    join fetch sic.OrderOut
                    where 
                    sic.SchoolClass.StudyPlan.StudyYear.Id=:studYearId and 
                    sic.OrderOut is not null and 
                    sic.SchoolClass.StudyPlan.Ou.Id in (:ouIds) and 
                    sic.SchoolClass.CorrectionType is null and 
                    (sic.SchoolClass.EducationFormType in (:eduFormTypes) or sic.OrderOut.OrderInfo.Ou.Passport.OuClass{(evening ? "=" : "<>")}:ouClass)";
            var sqlQuery = session.CreateQuery(hql)
                .SetParameterList("ouIds", ouIds)
                .SetParameter("studYearId", yearId);
            AddEvening(sqlQuery, evening);
            return sqlQuery.List<StudentInClass>();
        }

        /// <summary>
        /// Returns the target grade of a move order: the trial move type is checked first, then the
        /// ordinary move type, and any other order gives null.
        /// </summary>
        private static ClassType? GetNextClassFromOrder(BaseOrder ord)
        {
            var order = ord as TrialMoveToNextClassOrder;
            if (order != null)
            {
                return order.DestinantionClassType;
            }
            var moveOrder = ord as MoveToNextClassOrder;
            if (moveOrder != null)
            {
                return moveOrder.NewClassType;
            }
            return null;
        }

        /// <summary>
        /// Заполняет таблицу 4
        /// </summary>
        /// <param name="ouList">список ОУ</param>
        /// <param name="prevYear">учебный год</param>
        /// <returns></returns>
        private DtoSv1Table4 FillTable4(IList<Ou> ouList, DtoStudyYear prevYear)
        {
            // Data is indexed by grade, so it must hold entries up to index 12. Grades 4 and 5
            // share one column, while columns 13–16 are always written as 0.
            var data = GetSv1Table4Data(prevYear, ouList);
            return new DtoSv1Table4
            {
                Finished45 = data.Data[4] + data.Data[5],
                Finished6 = data.Data[6],
                Finished7 = data.Data[7],
                Finished8 = data.Data[8],
                Finished9 = data.Data[9],
                Finished10 = data.Data[10],
                Finished11 = data.Data[11],
                Finished12 = data.Data[12],
                Finished13 = 0,
                Finished14 = 0,
                Finished15 = 0,
                Finished16 = 0,
                EgeMath = data.EgeMath,
                EgeMathPassed = data.EgeMathPassed,
                EgeRussian = data.EgeRussian,
                EgeRussianPassed = data.EgeRussianPassed,
                EgeTotal = data.EgeTotal,
                BasicAttestat = data.BasicAttestat,
                ExternBasicAttestat = data.ExternBasicAttestat,
                ExternFullAttestat = data.ExternFullAttestat,
                FullAttestat = data.FullAttestat,
                NoAttestat = data.NoAttestat,
                ExamGrantedTotal = data.VypuskExam,
            };
        }

        /// <summary>
        /// True only when the student has an after-school record, that record has a graduate
        /// document, and the document type is in fullAttestats.
        /// </summary>
        private static bool HasFullAttestat(Student stud)
        {
            return stud.AfterFullSchoolActivity != null && stud.AfterFullSchoolActivity.GraduateDocument != null
                   && fullAttestats.Contains(stud.AfterFullSchoolActivity.GraduateDocument.Value);
        }

        private List<DtoSv1Table5Line> FillTable5(IList<Ou> ouList, StudyYear studyYear)
        {
            //Название - строка
            var lines = new Dictionary<long, DtoSv1Table5Line>();
            // Lines are keyed by language InnerId. The keys -1 (total) and -2 (the марийский line)
            // are not language ids; the code itself maps inner ids 44 and 45 onto -2 below.
            lines.Add(-1, new DtoSv1Table5Line("01", "Всего", 0));
            lines.Add(1, new DtoSv1Table5Line("02", "в том числе\nрусский", 0));
            lines.Add(19, new DtoSv1Table5Line("03", "башкирский", 0));
            lines.Add(60, new DtoSv1Table5Line("04", "татарский", 0));
            lines.Add(71, new DtoSv1Table5Line("05", "чувашский", 0));
            lines.Add(-2, new DtoSv1Table5Line("06", "марийский", 0));
            lines.Add(63, new DtoSv1Table5Line("07", "тувинский", 0));
            lines.Add(78, new DtoSv1Table5Line("08", "якутский", 0));
            // j holds the last line number used, so languages found later are numbered from 09
            // upward.
            int j = 8;
            var toReturn = new List<DtoSv1Table5Line>();
            toReturn.Add(lines[-1]);
            toReturn.Add(lines[1]);
            toReturn.Add(lines[19]);
            toReturn.Add(lines[60]);
            toReturn.Add(lines[71]);
            toReturn.Add(lines[-2]);
            toReturn.Add(lines[63]);
            toReturn.Add(lines[78]);
            // Only evening schools or evening classes count, and class sizes are taken as of the
            // year's GosReportDate.
            foreach (Ou ou in ouList)
            {
                IList<SchoolClass> badHealthClasses = SchoolClassDao.GetClassesWithBadHealth(ou.Id, false, false, false, false, studyYear.Id);
                foreach (SchoolClass badHealthClassIterater in badHealthClasses)
                {
                    if (ou.IsEveningSchool || badHealthClassIterater.IsEveningClass()) //Только ОУ из вечерних классов
                    {
                        // The class language is converted to its text and looked up in the cached
                        // map, so a language missing from the dictionary throws
                        // KeyNotFoundException.
                        LanguageType lang = langTypes[(string)(BaseDtoDictionaryItem)badHealthClassIterater.Language];
                        long langInnerId = lang.InnerId;
                        if (langInnerId == 44 || langInnerId == 45)
                        {
                            langInnerId = -2;
                        }

                        // Every counted class adds to the total line as well as to its language
                        // line.
                        long studentsCount = GetStudentsCount(badHealthClassIterater.Id, studyYear.GosReportDate);
                        lines[-1].Number += studentsCount;

                        if (lines.ContainsKey(langInnerId))
                        {
                            lines[langInnerId].Number += studentsCount;
                        }
                        else
                        {
                            // A language not yet listed gets a new line named after its dictionary
                            // text and numbered in the order it was found.
                            lines.Add(langInnerId, new DtoSv1Table5Line((++j).ToString("00"), lang.Text, studentsCount)); 
                        }
                    }
                }
            }
            // Appends the remaining lines in ascending key order, one smallest key per pass.
            // Example: languages with keys 50 and 30 found in that order get numbers 09 and 10,
            // but the line for 30 (numbered 10) is output before the line for 50 (numbered 09).
            while (toReturn.Count < lines.Values.Count)
            {
                long min = long.MaxValue;
                DtoSv1Table5Line minLine = null;
                foreach (var lin in lines)
                {
                    if (lin.Key < min && !toReturn.Contains(lin.Value))
                    {
                        min = lin.Key;
                        minLine = lin.Value;
                    }
                }
                if (minLine != null && !toReturn.Contains(minLine)) toReturn.Add(minLine);
            }
            // Pads with blank lines numbered by position up to 16 lines; a longer list is left as
            // it is.
            while (toReturn.Count < 16)
            {
                toReturn.Add(new DtoSv1Table5Line(toReturn.Count + 1, "", 0));
            }
            return toReturn;
        }

        /// <summary>
        /// Counts the class's enrollment rows whose period contains the date.
        /// </summary>
        private long GetStudentsCount(long scId, DateTime date)
        {
            string hql =
                @"
select count(distinct sic.Id)
from StudentInClass sic
where sic.SchoolClass.Id=:scId
and :date between sic.Period.BeginDate and sic.Period.EndDate";
            // The HQL count is a 64-bit integer, so it is read directly as long.
            return session.CreateQuery(hql)
                .SetParameter("scId", scId)
                .SetParameter("date", date)
                .UniqueResult<long>();
        }


        /// <summary>
        /// Рассчитывает строки таблицы  6
        /// </summary>
        /// <param name="line1">Вечерние и заочные классы</param>
        /// <param name="line2">ОУ (для учащихся вечерних и заочных классов)</param>
        /// <param name="ou">ОУ</param>
        /// <param name="table6">Таблица 6</param>
        /// <param name="date">Дата составления</param>
        /// <param name="studyYear">Учебный год</param>
        /// <param name="classesInOu">Список классов.</param>
        private void FillTable6Lines(DtoSv1Table6Line line1, DtoSv1Table6Line line2, Ou ou, DtoSv1Table6 table6, DateTime date, //некоторые параметры передавать не обязательно, можно использовать свойства exeltableItem, но так быстее и удобнее
                                                StudyYear studyYear, Dictionary<Ou, IList<SchoolClass>> classesInOu)
        {
            //Находим вечерние классы и бежим по списку студентов в них
            IList<SchoolClass> classes = classesInOu[ou];
            // Iterates the preloaded classes of the school, so the school must be a key in
            // classesInOu.
            foreach (SchoolClass cl in classes)
            {
                //Только вечерние классы и только вечерние ОУ
                if (ou.IsEveningSchool || cl.IsEveningClass())
                {
                    // Students are taken as of the year's GosReportDate, while their age is
                    // measured at the report date passed in.
                    IList<Student> students = StudentDao.GetByClass(cl.Id, studyYear.GosReportDate);
                    foreach (Student student in students)
                    {
                        if (student.Person.Sex == Sex.Woman)
                        {
                            table6.Women += 1;
                        }
                        AddStudent(line1, student, date);
                        if (cl.ClassType >= ClassType.Tenth)
                        {
                            AddStudent(line2, student, date);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts the student into exactly one age bucket, since the ranges ≤15, 16–17, 18–29 and ≥30
        /// cover every whole age without overlap.
        /// </summary>
        public void AddStudent(DtoSv1Table6Line line, Student st, DateTime date)
        {
            // A birth date is required; Nullable.Value throws InvalidOperationException when it is
            // absent.
            int age = Utils.GetAge(st.Person.BirthDate.Value, date);
            if (age <= 15)
            {
                line.Age15andBelow += 1;
            }
            if (age > 15 && age <= 17)
            {
                line.Age1617 += 1;
            }
            if (age > 17 && age <= 29)
            {
                line.Age1829 += 1;
            }
            if (age >= 30)
            {
                line.Age30andElder += 1;
            }
        }

        /// <summary>
        /// Заполняет таблицу 9
        /// </summary>
        /// <param name="ouList">список ОУ</param>
        /// <param name="studyYearId">учебный год</param>
        /// <returns></returns>
        private List<DtoSv1Table9Line> FillTable9(IList<Ou> ouList, long studyYearId)
        {
            #region Строки
            // The four lines are filled by index below, so their order must match the
            // classification branches.
            List<DtoSv1Table9Line> result = new List<DtoSv1Table9Line>
                {
                    new DtoSv1Table9Line("01", "1. Образовательные учреждения, использующие для занятий помещения только:\n  а) собственные"),
                    new DtoSv1Table9Line("02", "  б) других образовательных учреждений"),
                    new DtoSv1Table9Line("03", "  в) предприятий и организаций"),
                    new DtoSv1Table9Line("04", "2. Образовательные учреждения, использующие для занятий помещения:\n  собственные, других образовательных учреждений, предприятий и организаций"),
                };
            #endregion

            //Бежим по ОУ и для каждого строку заполняем
            foreach (var ou in ouList.Where(t => t.IsEveningSchool))
            {
                #region Переменные
                // The totals are reset per school and collect square and classroom counts over
                // every premises kind that school uses.
                double totalSquare = 0, totalClassrooms = 0;
                bool hasMySq, hasClassroomSq, hasOtherSq;
                #endregion

                #region Данные

                // The three calls run one after another, each adding to the same totals if its
                // flag property is set.
                hasMySq = FillSquareAndClassrooms(ou, OuPropertyType.HasMySquare, OuPropertyType.MySquare,
                                                  OuPropertyType.MySquareKab, ref totalSquare, ref totalClassrooms, studyYearId);
                hasClassroomSq = FillSquareAndClassrooms(ou, OuPropertyType.HasClassroomSquare, OuPropertyType.ClassroomSquare,
                                                  OuPropertyType.ClassroomSquareKab, ref totalSquare, ref totalClassrooms, studyYearId);
                hasOtherSq = FillSquareAndClassrooms(ou, OuPropertyType.HasOtherSquare, OuPropertyType.OtherSquare,
                                                  OuPropertyType.OtherSquareKab, ref totalSquare, ref totalClassrooms, studyYearId);
                //Свои помещения
                if (hasMySq && !hasOtherSq && !hasClassroomSq)
                {
                    AddTable9Line(result[0], totalClassrooms, totalSquare);
                }
                //Только чужие
                if (!hasMySq && !hasOtherSq)
                {
                    if (hasClassroomSq) AddTable9Line(result[1], totalClassrooms, totalSquare);
                }

                //Только предприятия и организации
                if (!hasMySq && hasOtherSq && !hasClassroomSq)
                {
                    AddTable9Line(result[2], totalClassrooms, totalSquare);
                }
                //Свои и чужие и предприятия
                if (hasMySq && hasOtherSq || hasMySq && hasClassroomSq || hasClassroomSq && hasOtherSq)
                {
                    AddTable9Line(result[3], totalClassrooms, totalSquare);
                }
                #endregion
            }

            return result;
        }

        /// <summary>
        /// Returns false and leaves the totals unchanged when the flag property is missing or 0.
        /// Otherwise it adds the square and the classroom count to the running totals and returns
        /// true.
        /// </summary>
        private bool FillSquareAndClassrooms(Ou ou, OuPropertyType usesClassroomsInnerId, OuPropertyType theirTotalSquareInnerId,
                                             OuPropertyType theirTotalNumberInnerId, ref double totalSquare, ref double totalClassrooms, long studyYearId)
        {
            double hasClassroomSquare = GetPropertyAsDouble(ou.Id, usesClassroomsInnerId, studyYearId);
            if (hasClassroomSquare == 0)
                return false;

            totalSquare += GetPropertyAsDouble(ou.Id, theirTotalSquareInnerId, studyYearId);
            totalClassrooms += GetPropertyAsDouble(ou.Id, theirTotalNumberInnerId, studyYearId);
            return true;
        }

        /// <summary>
        /// Добавляет данные в линию таблицы
        /// </summary>
        private static void AddTable9Line(DtoSv1Table9Line table9Line, double classroomsInThisOu, double theirTotalSquare)
        {
            // Each call adds one school to the line's count and accumulates its figures.
            table9Line.OuCount += 1;
            table9Line.TotalClassrooms += classroomsInThisOu;
            table9Line.TotalSquare += theirTotalSquare;
        }

        /// <summary>
        /// Tables 1 and 2 are produced together by one calculator that shares the preloaded class
        /// map and the session.
        /// </summary>
        private void FillTable1And2(DtoSv1Report result, IList<Ou> ouList, DateTime reportDate, Dictionary<Ou, IList<SchoolClass>> classesInOu)
        {
            // All dependencies are set in the initializer before Calculate runs. The line lists
            // are read only afterwards, since they hold the computed results.
            var t1And2Calculator = new Table1And2Calculator(reportDate, result.StudyYear.Id)
                                       {
                                           SchoolClasses = classesInOu,
                                           StudentInClassDao = StudentInClassDao,
                                           WorkerDao = WorkerDao,
                                           OuPropertyDao = OuPropertyDao,
                                           Session = session
                                       };
            t1And2Calculator.Calculate(ouList);
            result.Table1 = t1And2Calculator.Table1Lines;
            result.Table2 = t1And2Calculator.Table2Lines;
        }
    }
}
