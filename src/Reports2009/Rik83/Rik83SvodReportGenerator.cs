/*
 * Builds the consolidated RIK-83 report, in which each worker and vacancy record is split by its
 * OuInfo into urban and rural halves. DoGenerate takes the report from CollectInfo and only
 * overrides its type. The two-argument GenerateReport override wraps both halves into
 * DtoRik83SvodElement entries. GeneratePart turns each half into eleven numbered sub-reports, one
 * per institution category, each built by the base multi-argument GenerateReport with its own
 * category filter, rule table, flag, number and title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.Rik83;
using DB.Objects;

namespace DB.Reports2009.Rik83
{
    /// <summary>
    /// Генератор сводного отчета РИК-83.
    /// </summary>
    public class Rik83SvodReportGenerator : Rik83ReportGenerator
    {
        /// <summary>
        /// Выполнить генерацию отчета с использованием НХибернейта.
        /// </summary>
        /// <param name="ouList">Список ОО.</param>
        /// <param name="year">Учебный год.</param>
        /// <param name="date">Дата, на которую нужно сформировать отчет.</param>
        /// <returns>Сгенерированный отчет.</returns>
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year, DateTime date)
        {
            // All collection and report assembly happen in CollectInfo; this method only adjusts
            // the result.
            var report = CollectInfo(ouList, year, date);

            // Sets the type on the returned object, so it replaces whatever type CollectInfo
            // assigned.
            report.ReportType = ReportType.Rik83Full;

            return report;
        }

        /// <summary>
        /// Сгенерировать пустой отчет (фикция).
        /// </summary>
        /// <returns>Пустой отчет.</returns>
        protected override DtoReport GenerateEmptyReport()
        {
            // Leaves Data unset, so the empty report has no urban or rural elements.
            return new DtoRik83SvodReport();
        }

        /// <summary>
        /// Сгенерировать отчет.
        /// </summary>
        /// <param name="allWorkers">Информация о всех работниках образовательных учреждений.</param>
        /// <param name="allVacancy">Информация обо всех вакансиях образовательных учреждений.</param>
        /// <returns>Сгенерированный отчет.</returns>
        protected override DtoReport GenerateReport(IList<Rik83WorkerInfo> allWorkers, IList<Rik83VacancyInfo> allVacancy)
        {
            // Data always holds two elements: urban first, rural second. The two filters are exact
            // complements on IsCityOu, so each record falls into exactly one element.
            return new DtoRik83SvodReport
            {
                Data = new List<DtoRik83SvodElement>
                {
                    new DtoRik83SvodElement(@"Сведения о численности и составе работников учреждений, реализующих программы общего образования,
расположенных в городских поселениях", GeneratePart(allWorkers, allVacancy, ouInfo => ouInfo.IsCityOu)),
                    new DtoRik83SvodElement(@"Сведения о численности и составе работников учреждений, реализующих программы общего образования,
расположенных в сельской местности", GeneratePart(allWorkers, allVacancy, ouInfo => !ouInfo.IsCityOu))
                }
            };
        }

        /// <summary>
        /// Returns sub-reports in the fixed order "1" to "11". Each category filter is applied to
        /// records that are already restricted by ouFilter. For example, an urban record whose
        /// OuClass.IsCommon() is true appears in sub-reports "1" and "3" of the urban element and
        /// in none of the rural one.
        /// </summary>
        private List<DtoRik83Report> GeneratePart(IList<Rik83WorkerInfo> allWorkers, IList<Rik83VacancyInfo> allVacancy, Func<Rik83OuInfo, bool> ouFilter)
        {
            // Reassigns only the local parameter, so the caller's list is not changed. ToList
            // evaluates ouFilter once here instead of again for each of the eleven copies below.
            allWorkers = allWorkers.Where(t => ouFilter(t.OuInfo)).ToList();
            // Vacancies are split by the same OuInfo rule as workers, so each half pairs workers
            // and vacancies from the same set of institutions.
            allVacancy = allVacancy.Where(t => ouFilter(t.OuInfo)).ToList();
            
            // Every call gets a new list copied from the filtered one, so anything a call does to
            // its own list cannot affect the records seen by later calls. Sub-report "1" uses a
            // filter that accepts every record, so it covers the whole half, while the rest narrow
            // it by OuClass. A category test that matches no institution still yields its numbered
            // entry, just with fewer records. The rule tables differ by category: Table40 for "1",
            // Table07 for "7", and Table08 or Table06 for the others.
            return (new[]
                {
                    GenerateReport(
                        new List<Rik83WorkerInfo>(allWorkers), 
                        new List<Rik83VacancyInfo>(allVacancy), 
                        ouInfo => true, 
                        Rik83TablesRulePack.Table40, 
                        true, 
                        "1", 
                        "Общие сведения"),
                    GenerateReport(
                        new List<Rik83WorkerInfo>(allWorkers), 
                        new List<Rik83VacancyInfo>(allVacancy), 
                        ouInfo => ouInfo.OuClass.IsYoung(), 
                        Rik83TablesRulePack.Table08, 
                        false, 
                        "2", 
                        "Образовательные учреждения для детей дошкольного и младшего школьного возраста"),
                    GenerateReport(
                        new List<Rik83WorkerInfo>(allWorkers), 
                        new List<Rik83VacancyInfo>(allVacancy), 
                        ouInfo => ouInfo.OuClass.IsCommon(),
                        Rik83TablesRulePack.Table08, 
                        true, 
                        "3", 
                        "Общеобразовательные учреждения", 
                        true),
                    GenerateReport(
                        new List<Rik83WorkerInfo>(allWorkers), 
                        new List<Rik83VacancyInfo>(allVacancy), 
                        ouInfo => ouInfo.OuClass.IsInternatSchool(),
                        Rik83TablesRulePack.Table08,
                        false, 
                        "4", 
                        "Общеобразовательные школы-интернаты"),
                    GenerateReport(
                        new List<Rik83WorkerInfo>(allWorkers), 
                        new List<Rik83VacancyInfo>(allVacancy), 
                        ouInfo => ouInfo.OuClass.IsCadetSchool(),
                        Rik83TablesRulePack.Table06, 
                        false, 
                        "5", 
                        "Кадетские школы и кадетские школы-интернаты"),
                    GenerateReport(
                        new List<Rik83WorkerInfo>(allWorkers), 
                        new List<Rik83VacancyInfo>(allVacancy), 
                        ouInfo => ouInfo.OuClass.IsSummerInternat(),
                        Rik83TablesRulePack.Table06, 
                        false, 
                        "6", 
                        "Общеобразовательные школы-интернаты с первоначальной летной подготовкой"),
                    GenerateReport(new List<Rik83WorkerInfo>(allWorkers), new List<Rik83VacancyInfo>(allVacancy), 
                    ouInfo => ouInfo.OuClass.IsCorrectionSchool(), Rik83TablesRulePack.Table07, true, "7", 
                    "Специальные (коррекционные) образовательные учреждения для обучающихся, воспитанников с ограниченными возможностями здоровья", true),
                    GenerateReport(new List<Rik83WorkerInfo>(allWorkers), new List<Rik83VacancyInfo>(allVacancy), 
                    ouInfo => ouInfo.OuClass.IsDeviant(), Rik83TablesRulePack.Table08, false, "8", 
                    "Специальные учебно-воспитательные учреждения для детей и подростков с девиантным поведением"),
                    GenerateReport(new List<Rik83WorkerInfo>(allWorkers), new List<Rik83VacancyInfo>(allVacancy), 
                    ouInfo => ouInfo.OuClass.IsOrphanSchool(), Rik83TablesRulePack.Table06, true, "9", 
                    "Образовательные учреждения для детей-сирот и детей, оставшихся без попечения родителей", true),
                    GenerateReport(new List<Rik83WorkerInfo>(allWorkers), new List<Rik83VacancyInfo>(allVacancy), 
                    ouInfo => ouInfo.OuClass.IsSanatoryLongTimeDisease(), Rik83TablesRulePack.Table06, true, "10", 
                    "Оздоровительные образовательные учреждения санаторного типа для детей, нуждающихся в длительном лечении", true),
                    GenerateReport(new List<Rik83WorkerInfo>(allWorkers), new List<Rik83VacancyInfo>(allVacancy), 
                    ouInfo => ouInfo.OuClass.IsSocialHelpSchool(), Rik83TablesRulePack.Table06, true, "11", 
                    "Образовательные учреждения для детей, нуждающихся в психолого-педагогической и медико-социальной помощи", true),
                }).ToList();
        }
    }
}
