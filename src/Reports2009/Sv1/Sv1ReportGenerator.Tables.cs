namespace DB.Reports2009.Sv1
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Contracts.DTO;
    using Contracts.DTO.Dictionaries;
    using Contracts.DTO.Reports2009.Sv1;
    using DB.Dao.Linq;
    using DB.Objects;
    using DB.Objects.Orders.StudentOrders;
    using NHibernate.Linq;

    public partial class Sv1ReportGenerator
    {
        /// <summary>
        /// Размер массива Data: ячейки 0-12 по параллелям, 13 - 3 класс (переведенные в 4 класс),
        /// 14 - 11 класс (переведенные в 12 класс), 16 - продолжающие обучение в педагогических
        /// классах.
        /// </summary>
        private const int Osh1Table2DataSize = 17;

        /// <summary>
        /// Заполняет таблицу 6: возрастной состав обучающихся вечерних классов (строка 01) и из них
        /// 10-12 классов (строка 02). Ученики берутся, и возраст считается, на дату госотчетности
        /// учебного года.
        /// </summary>
        /// <param name="ouList">список ОУ</param>
        /// <param name="studyYear">учебный год</param>
        /// <param name="classesInOu">классы в ОУ</param>
        /// <returns>Таблица 6</returns>
        private DtoSv1Table6 FillTable6(IList<Ou> ouList, StudyYear studyYear, Dictionary<Ou, IList<SchoolClass>> classesInOu)
        {
            var line1 = new DtoSv1Table6Line();
            var line2 = new DtoSv1Table6Line();
            var result = new DtoSv1Table6 { Lines = new List<DtoSv1Table6Line> { line1, line2 } };
            foreach (var ou in ouList)
            {
                FillTable6Lines(line1, line2, ou, result, studyYear.GosReportDate, studyYear, classesInOu);
            }
            return result;
        }

        /// <summary>
        /// Заполняет таблицу 7: книжный фонд вечерних школ за прошедший учебный год, в тысячах
        /// единиц. Школы без книжного фонда не учитываются.
        /// </summary>
        /// <param name="ouList">список ОУ</param>
        /// <param name="prevYear">прошедший учебный год</param>
        /// <returns>Таблица 7</returns>
        private DtoSv1Table7 FillTable7(IList<Ou> ouList, DtoStudyYear prevYear)
        {
            var result = new DtoSv1Table7();
            foreach (var ou in ouList.Where(t => t.IsEveningSchool && prevYear != null))
            {
                double bookCount = GetPropertyAsDouble(ou.Id, OuPropertyType.TotalBooksAmount, prevYear.Id);
                if (bookCount > 0)
                {
                    result.OuCount += 1;
                    result.BookCount += bookCount / 1000.0;
                    result.StudyBookCount += GetPropertyAsDouble(ou.Id, OuPropertyType.TotalTextBooksAmount, prevYear.Id) / 1000.0;
                }
            }
            return result;
        }

        /// <summary>
        /// Итоги прошедшего учебного года для таблицы 2 ОШ-1 (дневные классы) и таблицы 4 СВ-1
        /// (вечерние классы и школы).
        /// Data[параллель] - обучающиеся, переведенные из этой параллели в следующий класс (для 3
        /// класса - в 5 класс, для 11 класса - не в 12 класс) или выпущенные из ОУ; Data[13] - из 3
        /// в 4 класс, Data[14] - из 11 в 12 класс. Выпуск и экстернат считаются по приказам,
        /// аттестат о среднем (полном) образовании - по документу выпускника, ЕГЭ - по статистике
        /// ЕГЭ школ (вечерних для evening, остальных иначе).
        /// </summary>
        /// <param name="lastYear">прошедший учебный год</param>
        /// <param name="ouList">список ОУ</param>
        /// <param name="evening">вечерние (true) или дневные (false) классы</param>
        private DtoOsh1Table2Sv1Table4Data GetOsh1Table2Sv1Table4Data(DtoStudyYear lastYear, IList<Ou> ouList, bool evening)
        {
            var result = new DtoOsh1Table2Sv1Table4Data { Data = new int[Osh1Table2DataSize] };
            if (ouList.Count == 0 || lastYear == null)
            {
                return result;
            }
            long[] ouIds = ouList.Select(t => t.Id).ToArray();

            foreach (var sic in GetStudentsInClassWithOrderOut(ouIds, lastYear.Id, evening))
            {
                // Orders cancelled later do not count.
                if (sic.OrderOut.OrderInfo.CancelledBy != null)
                {
                    continue;
                }
                ClassType? nextClass = GetNextClassFromOrder(sic.OrderOut);
                if (nextClass == null && !(sic.OrderOut is BaseOuOutOrder))
                {
                    continue;
                }
                if (sic.ClassType == ClassType.ThirdClass && nextClass == ClassType.FourthClass)
                {
                    result.Data[13] += 1;
                }
                else if (sic.ClassType == ClassType.EleventhClass && nextClass == ClassType.TwelveClass)
                {
                    result.Data[14] += 1;
                }
                else if (sic.ClassType <= ClassType.TwelveClass)
                {
                    result.Data[(int)sic.ClassType] += 1;
                }
            }

            result.BasicAttestat = GetStudentCountByOrderTypes(ouIds, lastYear, evening, OrderType.BasicShoolOutOrder, OrderType.BasicSchoolExternOutOrder);
            result.ExternBasicAttestat = GetStudentCountByOrderTypes(ouIds, lastYear, evening, OrderType.PermissionScool5orLess);
            result.ExternFullAttestat = GetStudentCountByOrderTypes(ouIds, lastYear, evening, OrderType.PermissionSchool9orLess);
            result.NoAttestat = GetStudentCountByOrderTypes(ouIds, lastYear, evening, OrderType.ToOtherSchoolAboutGraduation);
            result.ExternTotal = GetStudentCountByOrderTypes(ouIds, lastYear, evening, OrderType.Education);

            // Graduates of the full school (externs included) whose graduate document is a full
            // attestat.
            var fullOutOrders = OrderDao.GetAll(lastYear.BeginDate, lastYear.EndDate, ouIds,
                                                new[] { OrderType.FullSchoolOutOrder, OrderType.FullSchoolExternOutOrder }, false);
            foreach (var orderInfo in fullOutOrders)
            {
                result.FullAttestat += StudentInOuDao.GetByOutOrder(orderInfo.Id)
                    .Count(t => t.IsEveningStudent() == evening && HasFullAttestat(t.Student));
            }

            var egeOus = ouList.Where(t => t.IsEveningSchool == evening).ToList();
            if (egeOus.Count > 0)
            {
                // As in the RIK-76 report: the admitted graduates are the participants of all rows,
                // rows without a subject hold the EGE participants, subject 1 is Russian, subject 2
                // mathematics.
                IQueryable<EgeStatistic> ege = session.Linq<EgeStatistic>().Where(s => s.StudyYear.Id == lastYear.Id).InOus(egeOus);
                result.VypuskExam = ege.Sum(s => (int?)s.Participants) ?? 0;
                result.EgeTotal = ege.Where(s => s.EgeSubject == null).Sum(s => (int?)s.Participants) ?? 0;
                result.EgeRussian = ege.Where(s => s.EgeSubject.InnerId == 1).Sum(s => (int?)s.Participants) ?? 0;
                result.EgeRussianPassed = ege.Where(s => s.EgeSubject.InnerId == 1).Sum(s => (int?)s.Passed) ?? 0;
                result.EgeMath = ege.Where(s => s.EgeSubject.InnerId == 2).Sum(s => (int?)s.Participants) ?? 0;
                result.EgeMathPassed = ege.Where(s => s.EgeSubject.InnerId == 2).Sum(s => (int?)s.Passed) ?? 0;
            }

            return result;
        }
    }
}
