/*
 * Counts workers into age bands as of a given date, once per position in Table1 and once per sex
 * in Table2, with the sex shares given as percentages. FillData seeds four fixed position rows,
 * adds a row for any other position the first time it appears, then computes each stavka's worker
 * age and adds it to both that position's row and a sex row. A worker holding several stavkas is
 * counted once per stavka.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.WorkerAge;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Reports.WorkerAge
{
    public partial class WorkerAgeReportGenerator : ReportGenerator, IDateReportGenerator
    {
        public ILessonDao LessonDao { private get; set; }

        protected override DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            throw new NotImplementedException("Отчет генерируется другим методом");
        }

        private static void FillData(IList<Stavka> workers, DateTime date, WorkerAgeReportData result)
        {
            // The variable boys holds the line labelled women and gets Female workers; girls gets
            // every other Sex value, including a missing one.
            WorkerAgeLine boys = new WorkerAgeLine(1, "Женщины");
            WorkerAgeLine girls = new WorkerAgeLine(2, "Мужчины");
            result.Table2.Add(boys);
            result.Table2.Add(girls);

            // Maps Job.Id to its table row; the four pre-seeded ids always come first, in a fixed
            // order, even when no worker holds them.
            Dictionary<long, WorkerAgeLine> jobs = new Dictionary<long, WorkerAgeLine>();

            var directorLine = new WorkerAgeLine(1, "Директор образовательного учреждения");
            result.Table1.Add(directorLine);
            jobs.Add(1, directorLine);

            var deputyLine = new WorkerAgeLine(2, "Заместитель директора образовательного учреждения");
            result.Table1.Add(deputyLine);
            jobs.Add(3, deputyLine);


            var teacherLine = new WorkerAgeLine(3, "Учитель");
            result.Table1.Add(teacherLine);
            jobs.Add(10, teacherLine);


            var psyLine = new WorkerAgeLine(4, "Педагог-психолог");
            result.Table1.Add(psyLine);
            jobs.Add(27, psyLine);


            foreach (var stavka in workers)
            {
                WorkerAgeLine jobLine;

                if (jobs.ContainsKey(stavka.Job.Id))
                {
                    jobLine = jobs[stavka.Job.Id];
                }
                else
                {
                    // The row number is the current key count plus one, so the first extra
                    // position after the four fixed rows is numbered 5.
                    jobLine = new WorkerAgeLine(jobs.Keys.Count + 1, stavka.Job.PositionName);
                    result.Table1.Add(jobLine);
                    jobs.Add(stavka.Job.Id, jobLine);    
                }
                

                var workerAge = DetermineWorkerAge(stavka.Worker, date);
                AddWorker(jobLine, workerAge);

                AddWorker(stavka.Worker.Person.Sex == Sex.Female ? boys : girls, workerAge);
            }

            // With 3 women and 1 man, the shares are 75 and 25; when there are no workers, both
            // are set to "0" to avoid dividing by zero.
            long total = girls.Total + boys.Total;
            if (total != 0)
            {
                double percent = (100*boys.Total)/(double) total;
                boys.Percent = GetPercent(percent);
                percent = (100*girls.Total)/(double) total;
                girls.Percent = GetPercent(percent);
            }
            else
            {
                boys.Percent = "0";
                girls.Percent = "0";
            }
        }

        /// <summary>
        /// A negative age is clamped to 0 and counted under 25, which also covers workers without a
        /// birth date. The bands do not overlap, so each integer age adds exactly one count.
        /// </summary>
        private static void AddWorker(WorkerAgeLine line, int age)
        {
            if (line == null) return;

            if (age < 0)
            {
                age = 0;
            }
            if (age < 25)
            {
                line.Younger25 += 1;
            }

            if (age >= 25 && age <= 30)
            {
                line.Age2530 += 1;
            }

            if (age > 30 && age <= 40)
            {
                line.Age3140 += 1;
            }

            if (age > 40 && age <= 50)
            {
                line.Age4150 += 1;
            }

            if (age > 50 && age <= 55)
            {
                line.Age5155 += 1;
            }

            if (age > 55 && age <= 60)
            {
                line.Age5560 += 1;
            }

            if (age > 60 && age <= 65)
            {
                line.Age6165 += 1;
            }

            if (age > 65)
            {
                line.Elder65 += 1;
            }
        }

        /// <summary>
        /// Subtracts the birth year, then takes one away if the birthday has not yet come in the
        /// date's year; a birthday on day 15 of the same month as a date on day 14 gives one year
        /// less.
        /// </summary>
        private static int DetermineWorkerAge(Worker worker, DateTime date)
        {
            int age;

            if (!worker.Person.BirthDate.HasValue)
            {
                return 0;
            }

            age = date.Year - worker.Person.BirthDate.Value.Year;

            DateTime birthDate = worker.Person.BirthDate.Value;
            if (date.Month < birthDate.Month || (date.Month == birthDate.Month && date.Day < birthDate.Day))
            {
                age--;
            }
            return age;
        }

        /// <summary>
        /// Truncates the number's string form to four characters without rounding: 66.666… becomes
        /// "66.6" and 100 stays "100". The decimal separator follows the current culture.
        /// </summary>
        private static string GetPercent(double pp)
        {
            string t = pp.ToString();
            if (t.Length > 4)
            {
                t = t.Substring(0, 4);
            }

            return t;
        }
    }
}
