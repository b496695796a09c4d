/*
 * Concrete Rik83 line calculator. A worker predicate and an optional subject predicate choose
 * which workers and vacancies belong to the line. FillData counts them into both table parts at
 * the slot Fill prepared, using only main-job workers except in the secondary-job columns. Unless
 * KeepCounted is set, the chosen workers and vacancies are removed from the shared lists.
 * Calculators can therefore run in sequence over the same lists, and each later line sees only
 * what earlier lines left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports2009.Rik83;

namespace DB.Reports2009.Rik83
{
    public class Rik83LineCalc : AbstractRik83LineCalc
    {
        /// <summary>
        /// Optional: when null, workers are not filtered by profile subject, and it is never
        /// applied to vacancies.
        /// </summary>
        private readonly Predicate<Rik83SubjectType?> subjectFilter;
        private readonly Predicate<Rik83WorkerInfo> selector;
        public Rik83LineCalc(int number, Predicate<Rik83WorkerInfo> selector)
        {
            this.number = number;
            this.selector = selector;
        }

        public Rik83LineCalc(int number, Predicate<Rik83WorkerInfo> selector, Predicate<Rik83SubjectType?> subjectFilter) :this(number, selector)
        {
            this.subjectFilter = subjectFilter;
        }

        protected override void FillData(DtoRik83ReportTableLinePart1[] tablePart1,
            DtoRik83ReportTableLinePart2[] tablePart2, IList<Rik83WorkerInfo> workers, IList<Rik83VacancyInfo> vacancy)
        {
            List<Rik83WorkerInfo> filteredWorkers = workers.Where(t => t.Job != null && selector(t)).ToList();
            // Each vacancy is tested by wrapping its Job in a fresh worker that has only Job set.
            // The selector should therefore depend on Job alone, since any other worker field it
            // reads holds its default.
            List<Rik83VacancyInfo> filteredVacancy = vacancy.Where(t => t.Job != null && selector(new Rik83WorkerInfo { Job = t.Job })).ToList();
            if (subjectFilter != null)
                filteredWorkers = filteredWorkers.Where(t => subjectFilter(t.ProfileSubject)).ToList();
            // Main-job workers only; this deferred query is re-run by each Count below.
            var filtered = filteredWorkers.Where(t => !t.SecondaryJob);
            tablePart1[index].Total = filtered.Count();
            // -1 marks the vacancy column as not applicable when NeedVacancy is false.
            tablePart1[index].Vacancy = NeedVacancy ? filteredVacancy.Count() : -1;
            tablePart1[index].Woman = filtered.Count(t => t.Sex == Sex.Female);
            tablePart1[index].PartJob = filtered.Count(t => !t.FullJob);
            tablePart1[index].FullJob = filtered.Count(t => t.FullJob);
            tablePart1[index].HasInnerSecondary = filtered.Count(t => t.HasInnerSecondary);
            tablePart1[index].QualificationTop = filtered.Count(t => t.Qualification == "Высшая");
            tablePart1[index].Qualification1 = filtered.Count(t => t.Qualification == "Первая");
            tablePart1[index].Qualification2 = filtered.Count(t => t.Qualification == "Вторая");
            // A missing or empty qualification is counted as no category.
            tablePart1[index].QualificationNo = filtered.Count(t => t.Qualification == "Без категории" ||
                                                                    string.IsNullOrEmpty(t.Qualification));
            // Secondary columns count from filteredWorkers, the set that still includes
            // secondary-job workers.
            tablePart1[index].SecondaryTotal = filteredWorkers.Count(t => t.SecondaryJob);
            tablePart1[index].SecondaryWoman = filteredWorkers.Count(t => t.SecondaryJob && t.Sex == Sex.Female);
            // Half-open bands: a Stazh of exactly 5 lands in Stazh5_10, not in Stazh2_5.
            tablePart2[index].Stazh2 = filtered.Count(t => t.Stazh < 2);
            tablePart2[index].Stazh2_5 = filtered.Count(t => t.Stazh >= 2 && t.Stazh < 5);
            tablePart2[index].Stazh5_10 = filtered.Count(t => t.Stazh >= 5 && t.Stazh < 10);
            tablePart2[index].Stazh10_20 = filtered.Count(t => t.Stazh >= 10 && t.Stazh < 20);
            tablePart2[index].Stazh20 = filtered.Count(t => t.Stazh >= 20);
            tablePart2[index].EduHighProf = filtered.Count(t => t.Education == EducationType.Высшее_непедагогическое ||
                                                                t.Education == EducationType.Высшее_педагогическое);
            tablePart2[index].EduHighProfPed = filtered.Count(t => t.Education == EducationType.Высшее_педагогическое);
            tablePart2[index].EduMiddleProf = filtered.Count(t => t.Education == EducationType.Среднее_специальное_непедагогическое ||
                                                                  t.Education == EducationType.Среднее_специальное_педагогическое);
            tablePart2[index].EduMiddleProfPed = filtered.Count(t => t.Education == EducationType.Среднее_специальное_педагогическое);
            tablePart2[index].EduBeginProf = filtered.Count(t => t.Education == EducationType.Начальное_профессиональное);
            tablePart2[index].EduMiddleGeneral = filtered.Count(t => t.Education == EducationType.Среднее_общее);
            tablePart2[index].Age25 = filtered.Count(t => t.Age < 25);
            tablePart2[index].Age25_35 = filtered.Count(t => t.Age >= 25 && t.Age < 35);
            // The upper bound depends on sex: women aged 35 to 54, men aged 35 to 59. Workers
            // whose sex is null are not counted in this column.
            tablePart2[index].Age35_55 = filtered.Count(t => (t.Age >= 35 && t.Age < 55 && t.Sex == Sex.Female) ||
                                                             (t.Age >= 35 && t.Age < 60 && t.Sex == Sex.Male));
            tablePart2[index].AgePensia = filtered.Count(t => t.Pensia);
            tablePart2[index].AgePensiaWoman = filtered.Count(t => t.Sex == Sex.Female && t.Pensia);
            // Removes items from the caller's lists after counting, including secondary-job
            // workers and vacancies. Each item is therefore counted only by the first non-keeping
            // line that selects it.
            if (!KeepCounted)
            {
                foreach (Rik83WorkerInfo workerInfo in filteredWorkers)
                    workers.Remove(workerInfo);
                foreach (Rik83VacancyInfo vacancyInfo in filteredVacancy)
                    vacancy.Remove(vacancyInfo);
            }
        }
    }
}
