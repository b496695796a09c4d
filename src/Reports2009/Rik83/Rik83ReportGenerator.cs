/*
 * Builds the Rik83 staffing report from the database as of a given date. Vacancy rows and active
 * staff-rate (Stavka) rows of the selected organisations are loaded, and each is mapped to a job
 * and a cached per-organisation info record. Each worker's rows are then collapsed into one worker
 * record and enriched with stored or freshly computed per-year helper data. Medical staff are
 * counted apart, and a rule pack fills the table lines. The ouInfos cache is shared state: it is
 * cleared at the start of each generation and filled by both the vacancy and worker passes. The
 * same helper machinery also returns per-worker DTOs for editing that data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.Rik83;
using Contracts.Services;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Services.Interfaces;
using NHibernate;
using NHibernate.Linq;

namespace DB.Reports2009.Rik83
{
    public partial class Rik83ReportGenerator : Report2009Generator
    {
        /// <summary>
        /// Cache of organisation info keyed by organisation id, filled lazily by the GetOuInfo
        /// overloads and cleared at the start of each generation, so the vacancy and worker passes
        /// share one instance per organisation.
        /// </summary>
        protected readonly IDictionary<long, Rik83OuInfo> ouInfos = new Dictionary<long, Rik83OuInfo>();

        /// <summary>
        /// Fallback map from job dictionary id to a lowercased, trimmed position title;
        /// GetVacancyInfo uses it when a vacancy's subject text matches no job's PositionName
        /// directly.
        /// </summary>
        private readonly IDictionary<long, string> vacancyToRik83Job = new Dictionary<long, string>
                                                                           {
                                                                               {
                                                                                   1,
                                                                                   "директор"
                                                                                   },
                                                                               {
                                                                                   80,
                                                                                   "заместитель директора по увр"
                                                                                   },
                                                                               {
                                                                                   81,
                                                                                   "заместитель директора по вр"
                                                                                   },
                                                                               {
                                                                                   84,
                                                                                   "заместитель директора по научно-методической работе учреждения образования"
                                                                                   },
                                                                               {
                                                                                   85,
                                                                                   "заместитель директора по административно-хозяйственной работе учреждения образования"
                                                                                   }
                                                                               };

        /// <summary>
        /// Injected dependencies: each has a public setter and a private getter.
        /// </summary>
        public IDictionaryService DictionaryService { private get; set; }

        public IConverterService ConverterService { private get; set; }

        public IDictionaryDao DictionaryDao { private get; set; }

        public IVacancyDao VacancyDao { private get; set; }

        public IReportDataHelperDao ReportDataHelperDao { private get; set; }

        /// <summary>
        /// CollectInfo or an override may return a report built by GenerateEmptyReport, which has
        /// no ReportType set, so the type is stamped here on every result.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year, DateTime date)
        {
            var report = CollectInfo(ouList, year, date);
            report.ReportType = ReportType.Rik83;

            return report;
        }

        /// <summary>
        /// Main flow: filter organisations, reset the cache, load vacancies before workers, then
        /// build the report with the default Table40 rules.
        /// </summary>
        protected virtual DtoReport CollectInfo(IList<Ou> ouList, StudyYear year, DateTime date)
        {
            // When the filter leaves no organisations, the result is an empty report and no
            // queries run.
            ouList = Rik83Helper.Filter(ouList);
            if (!ouList.Any())
            {
                return GenerateEmptyReport();
            }

            // The cache keeps entries from any earlier generation on this instance, so it must be
            // cleared before the new passes fill it.
            ouInfos.Clear();

            IList<Rik83VacancyInfo> allVacancy = GetVacancyInfo(ouList, date);
            IList<Rik83WorkerInfo> allWorkers = GetWorkersInfo(ouList, year, date);

            return GenerateReport(allWorkers, allVacancy);
        }

        /// <summary>
        /// Variant that skips Rik83Helper.Filter and lets the caller rewrite or drop each worker
        /// before the Table38 rules run.
        /// </summary>
        public DtoReport GenerateForSv1(IList<Ou> ouList, StudyYear year, DateTime date, Func<Rik83WorkerInfo, Rik83WorkerInfo> workerPreprocces)
        {
            if (!ouList.Any())
            {
                return GenerateEmptyReport();
            }

            ouInfos.Clear();

            IList<Rik83VacancyInfo> allVacancy = GetVacancyInfo(ouList, date);
            var row = GetWorkersInfo(ouList, year, date);
            // Returning null from the preprocessor removes that worker from the report entirely,
            // including from the medic counts.
            var allWorkers = row.Select(workerPreprocces).Where(t => t != null).ToList();

            return GenerateReport(allWorkers, allVacancy, ouInfo => true, Rik83TablesRulePack.Table38, true, string.Empty, string.Empty);
        }

        protected virtual DtoReport GenerateEmptyReport()
        {
            return new DtoRik83Report();
        }

        /// <summary>
        /// Default rule set: all organisations, Table40 lines, medics filled, no part number or
        /// title.
        /// </summary>
        protected virtual DtoReport GenerateReport(IList<Rik83WorkerInfo> allWorkers, IList<Rik83VacancyInfo> allVacancy)
        {
            return GenerateReport(allWorkers, allVacancy, ouInfo => true, Rik83TablesRulePack.Table40, true, string.Empty, string.Empty);
        }

        protected virtual DtoRik83Report GenerateReport(IList<Rik83WorkerInfo> allWorkers, IList<Rik83VacancyInfo> allVacancy, Predicate<Rik83OuInfo> ouFilter, KeyValuePair<string[], AbstractRik83LineCalc[]> rules, bool fillMedics, string partNumber, string partTitle)
        {
            return GenerateReport(allWorkers, allVacancy, ouFilter, rules, fillMedics, partNumber, partTitle, false);
        }

        /// <summary>
        /// Core builder: the rule pack's Key gives the line captions and so the number of lines,
        /// and its Value gives the calculators that fill both table parts.
        /// </summary>
        protected virtual DtoRik83Report GenerateReport(IList<Rik83WorkerInfo> allWorkers, IList<Rik83VacancyInfo> allVacancy,
            Predicate<Rik83OuInfo> ouFilter, KeyValuePair<string[], AbstractRik83LineCalc[]> rules, bool fillMedics, string partNumber, string partTitle,
            bool show3MedicLines)
        {
            // Showing three medic lines is only allowed when medics are being filled.
            KAssert.IsFalse(!fillMedics && show3MedicLines);
            var lineCount = rules.Key.Length;
            var result = new DtoRik83Report
                {
                    ReportType = ReportType.Rik83,
                    TablePart1 = new DtoRik83ReportTableLinePart1[lineCount],
                    TablePart2 = new DtoRik83ReportTableLinePart2[lineCount],
                    PartNumber = partNumber,
                    PartTitle = partTitle,
                    ShowMedics = fillMedics,
                    Show3MedicLines = show3MedicLines
                };

            // The organisation predicate is applied to workers first, so the medic counts and the
            // table lines see the same subset.
            allWorkers = allWorkers.Where(t => ouFilter(t.OuInfo)).ToList();
            if (fillMedics)
            {
                // A worker counts as a medic when their job id is in the Doctors or Nurses set;
                // WomanMedics counts female workers in either set.
                result.WomanMedics = allWorkers.Count(t => t.Sex == Sex.Female
                    && (Job.InnerIdValue.Doctors.Contains(t.Job.Id)
                    || Job.InnerIdValue.Nurses.Contains(t.Job.Id)));

                result.Doctors = allWorkers.Count(t => Job.InnerIdValue.Doctors.Contains(t.Job.Id));
                result.Nurses = allWorkers.Count(t => Job.InnerIdValue.Nurses.Contains(t.Job.Id));
                result.TotalMedics = result.Doctors + result.Nurses;
            }

            // Doctors and nurses are removed before the line rules run, so they appear only in the
            // separate medic totals.
            IList<Rik83WorkerInfo> allListWorkers = allWorkers
                .Where(t => !Job.InnerIdValue.Doctors.Contains(t.Job.Id)
                            && !Job.InnerIdValue.Nurses.Contains(t.Job.Id)).ToList();
            // Vacancies are filtered with the same organisation predicate as workers.
            var allListVacancy = allVacancy.Where(t => ouFilter(t.OuInfo)).ToList();
            var vacancyCount = allListVacancy.Count;

            foreach (var rule in rules.Value)
            {
                rule.Fill(rules.Key, result.TablePart1, result.TablePart2, allListWorkers, allListVacancy);
            }

            // The total vacancy count is written to the first line after all rules have run, so it
            // overrides any value a rule set there. It relies on the rules having placed a line
            // object at index 0.
            result.TablePart1[0].Vacancy = vacancyCount;
            return result;
        }

        /// <summary>
        /// Loads vacancies open at the date and resolves each one's job and organisation info. The
        /// job can stay null when no match is found.
        /// </summary>
        protected IList<Rik83VacancyInfo> GetVacancyInfo(IList<Ou> ouList, DateTime date)
        {
            var jobs = DictionaryDao.GetJobs();
            var vacancyList = VacancyDao.GetAll(date, ouList);

            var result = vacancyList.Select(t =>
                                            {
                                                // Matching is case-insensitive and ignores
                                                // surrounding spaces on both sides. SingleOrDefault
                                                // throws if two jobs normalise to the same name.
                                                var subjectVacancy = t.SubjectVacancy.Text.Trim().ToLower();
                                                var job = jobs.SingleOrDefault(j => j.PositionName.Trim().ToLower() == subjectVacancy);
                                                if (job == null)
                                                {
                                                    // Fallback: find the fixed title equal to the
                                                    // vacancy text, then load the job with that
                                                    // dictionary id.
                                                    var temp = vacancyToRik83Job.Where(v => v.Value == subjectVacancy).ToList();
                                                    if (temp.Count > 0)
                                                    {
                                                        job = jobs.SingleOrDefault(j => j.Id == temp[0].Key);
                                                    }
                                                }

                                                // A missing passport gives null settlement type and
                                                // class instead of failing.
                                                var passport = t.Ou.Passport;
                                                return new Rik83VacancyInfo
                                                    {
                                                        Job = job,
                                                        OuInfo = GetOuInfo(t.Ou.Id,
                                                            passport == null ? (SettlementType?)null : passport.SettlementType,
                                                            passport == null ? (OuClass?)null : passport.OuClass)
                                                    };
                                            })
                .ToList();
            return result;
        }

        /// <summary>
        /// Cache lookup fed with passport data that is already loaded. The lock guards the
        /// check-and-add pair, and the first caller for an id decides the stored values.
        /// </summary>
        private Rik83OuInfo GetOuInfo(long ouId, SettlementType? settlementType, OuClass? ouClass)
        {
            lock (ouInfos)
            {
                if (!ouInfos.ContainsKey(ouId))
                {
                    var ouInfo = new Rik83OuInfo
                                     {
                                         IsCityOu = settlementType.IsCity(),
                                         OuClass = ouClass
                                     };
                    ouInfos.Add(ouId, ouInfo);
                }

                return ouInfos[ouId];
            }
        }

        /// <summary>
        /// Cache lookup that queries the passport itself when the organisation is not cached yet.
        /// </summary>
        private Rik83OuInfo GetOuInfo(long ouId)
        {
            lock (ouInfos)
            {
                if (!ouInfos.ContainsKey(ouId))
                {
                    // The left join keeps organisations without a passport; both columns then come
                    // back null.
                    object[] res =
                        session.CreateQuery(
                            "select p.SettlementType, p.OuClass from Ou o left join o.Passport p where o.Id=:ouId")
                            .SetParameter("ouId", ouId).UniqueResult<object[]>();
                    var ouInfo = new Rik83OuInfo
                                     {
                                         IsCityOu = ((SettlementType?)res[0]).IsCity(),
                                         OuClass = (OuClass?)res[1]
                                     };
                    ouInfos.Add(ouId, ouInfo);
                }

                return ouInfos[ouId];
            }
        }

        /// <summary>
        /// Returns one record per worker who has at least one active rate at the date and whose
        /// main rate has a job.
        /// </summary>
        protected IList<Rik83WorkerInfo> GetWorkersInfo(IList<Ou> ouList, StudyYear year, DateTime date)
        {
            // A rate counts as active when the date lies in its period, or when its period is
            // open-ended and began before the date. Workers are excluded if a non-cancelled,
            // non-annulled vacation covers the date and is either a decree or child-care type, or
            // a sabbatical or unpaid type with more than 180 base days.
            var worksInfos = session.CreateQuery(@"select st.Worker.Id, st.Worker.Person.Sex, st.Worker.Education, q, st.Worker.Person.BirthDate,
j, r, st.StavkaPercent, st.JobType,
st.Worker.Person.Fio, st.Id, st.Worker.Ou.Id
from Stavka st inner join st.Job j left join st.Qualification q left join st.Rating r
where (:date between st.Period.BeginDate and st.Period.EndDate or :date > st.Period.BeginDate and st.Period.EndDate is null)
and st.Worker.Ou.Id in (:ouIds)
and not exists (select vc.Id from Vacation vc
where vc.Worker = st.Worker 
and :date between vc.VacationPeriod.BeginDate and vc.VacationPeriod.EndDate 
and vc.VacationOrder.OrderInfo.CancelledBy is null 
and vc.VacationOrder.OrderInfo.IsAnnulated = :false
and (vc.ExtraVacationType in (:vacationTypes) 
or vc.ExtraVacationType in (:vacationTypes2) and vc.BaseVacationDays > 180))")
                .SetParameter("date", date).SetParameter("false", false)
                .SetParameterList("vacationTypes", VacationType.DecretAndChildCareVacations)
                                   .SetParameterList("vacationTypes2", VacationType.SabbaticalAndWithoutPaymentVacations)
                .SetParameterList("ouIds", ouList.Select(t => t.Id).ToArray())
                                   .List<object[]>().Select(t => new {
                                                                         WorkerId =
                                                                             Convert.ToInt64(t[0]),
                                                                         Sex = (Sex?) t[1],
                                                                         Education = (EducationType?) t[2],
                                                                         Qualification = (QualificationType) t[3],
                                                                         BirthDate = (DateTime?) t[4],
                                                                         Job = (Job) t[5],
                                                                         Rating = (WorkerRating) t[6],
                                                                         StavkaPercent =
                                                                             Convert.ToDouble(t[7]),
                                                                         JobType = (JobType) t[8],
                                                                         Fio = (Fio) t[9],
                                                                         StavkaId = Convert.ToInt64(t[10]),
                                                                         OuId = Convert.ToInt64(t[11])
                                                                     });

            // Stored helper data for these organisations and this year.
            IList<Rik83DataHelper> helpers = ReportDataHelperDao.GetForRik83(ouList, year);
            // Worker ids from the query that have no stored helper yet. For example, query ids {1,
            // 2, 3} and stored {2} give {1, 3}.
            var nonWorkerInfos = worksInfos.Select(t => t.WorkerId).Except(helpers.Select(t => t.Worker.Id)).Distinct().ToList();

            if (nonWorkerInfos.Count > 0)
            {
                // Missing helpers are built with default row flags, so the helper lookup below
                // finds a record for every queried worker.
                var nonHelpers = InnerGetRik83Helpers(nonWorkerInfos, year);
                helpers.AddRange(nonHelpers);
            }

            var result = new List<Rik83WorkerInfo>();
            // Each group holds all active rate rows of one worker.
            foreach (var workerInfos in worksInfos.GroupBy(t => t.WorkerId))
            {
                // Person-level fields such as name, sex, education and birth date are the same on
                // every row of a worker, so the first row is enough.
                var w = workerInfos.First();
                // The main rate is the newest non-inner-secondary rate by id. For example, rows 10
                // (Main, 0.5), 12 (Sovmestitel, 1.0) and 15 (InnerSecondary) give 12. That makes
                // FullJob false, SecondaryJob true and HasInnerSecondary true.
                var main = workerInfos.OrderByDescending(t => t.StavkaId).FirstOrDefault(t => t.JobType != JobType.InnerSecondary);
                var worker = new Rik83WorkerInfo
                    {
                        Id = w.WorkerId,
                        Fio = w.Fio,
                        Sex = w.Sex,
                        Education = w.Education.ConvertEducation(),
                        Qualification = w.Qualification,
                        Age = w.BirthDate.GetAge(date),
                        Stazh = GetStazh(w.WorkerId),
                        HasInnerSecondary = workerInfos.Any(s => s.JobType == JobType.InnerSecondary)
                    };

                // Pension age is 55 for women and 60 for men; an unknown sex never counts as
                // pension age.
                worker.Pensia = (worker.Age >= 55 && w.Sex == Sex.Female) || (worker.Age >= 60 && w.Sex == Sex.Male);
                worker.Rating = main?.Rating;
                worker.Job = main?.Job;
                // A full job requires a Main-type rate of at least 1. Main 0.75 gives false, and
                // Main 1.0 gives true.
                worker.FullJob = main != null && main.JobType == JobType.Main && main.StavkaPercent >= 1;
                worker.SecondaryJob = main != null && main.JobType == JobType.Sovmestitel;

                // Uses the querying overload; organisations already cached by the vacancy pass
                // reuse their passport-based entry.
                worker.OuInfo = GetOuInfo(w.OuId);
                // When several helpers exist for the worker, the one with the highest id supplies
                // the profile subject and the row flags.
                var helper = helpers.Where(t => t.Worker.Id == worker.Id).OrderByDescending(t => t.Id).First();
                worker.ProfileSubject = helper.ProfileSubject;
                worker.IsRow36 = helper.Row36;
                worker.IsRow37 = helper.Row37;
                worker.IsRow39 = helper.Row39;
                result.Add(worker);
            }

            // Workers whose only rates are inner-secondary have no main rate, and so no job, and
            // are dropped here.
            result = result.Where(t => t.Job != null).ToList();
            return result;
        }

        /// <summary>
        /// Builds unsaved default helpers for the given workers: the profile subject is computed
        /// from this year's subjects, and all row flags are false.
        /// </summary>
        private IList<Rik83DataHelper> InnerGetRik83Helpers(IEnumerable<long> workerIds, StudyYear year)
        {
            var result = new List<Rik83DataHelper>();
            var worksQuery = session.CreateQuery("from Worker w where w.Id in (:workerIds)");
            IList<Worker> works = GetObjects<Worker>(worksQuery, "workerIds", workerIds);

            foreach (Worker worker in works)
            {
                // Row flags default to false for workers without stored data.
                var helper = new Rik83DataHelper
                    {
                        Worker = worker,
                        StudyYear = year,
                        ProfileSubject = GetTeacherProfile(worker.Id, year),
                        Row36 = false,
                        Row37 = false,
                        Row39 = false
                    };
                result.Add(helper);
            }

            return result;
        }

        /// <summary>
        /// Runs the same query once per batch of ids and joins the results, so no single IN list
        /// exceeds the batch size.
        /// </summary>
        private static IList<T> GetObjects<T>(IQuery query, string idsParamName, IEnumerable<long> ids)
        {
            int counter = 0;
            var result = new List<T>();
            // Batch size. For example, 2500 ids run three queries of 1000, 1000 and 500 ids.
            const int take = 1000;
            while (true)
            {
                // The loop ends when a skip moves past the last id; an empty id list runs no query
                // at all.
                var idsPart = ids.Skip(counter * take).Take(take);

                if (!idsPart.Any())
                {
                    break;
                }

                var sbj = query.SetParameterList(idsParamName, idsPart.ToArray()).List<T>();
                result.AddRange(sbj);

                counter++;
            }

            return result;
        }

        /// <summary>
        /// Helpers for all workers of the given organisations: stored data is kept and missing
        /// workers get defaults.
        /// </summary>
        public IList<DtoRik83DataHelper> GetRik83Helpers(IList<Ou> ouList, StudyYear studyYear, DateTime date)
        {
            return InnerGetRik83Helpers2(" and st.Worker.Ou.Id in (:ids)", ouList.Select(t => t.Id), studyYear, date, false, ouList);
        }

        /// <summary>
        /// Helpers for specific workers. Defaults are always rebuilt and stored data is ignored.
        /// </summary>
        public IList<DtoRik83DataHelper> GetRik83Helpers(IList<long> workerIds, StudyYear studyYear, DateTime date)
        {
            return InnerGetRik83Helpers2(" and st.Worker.Id in (:ids)", workerIds, studyYear, date, true, null);
        }

        /// <summary>
        /// queryPart narrows the rate query by organisation or by worker. With fresh set, only
        /// workers found by the query get helpers; otherwise stored helpers for ouList are merged
        /// with defaults for the rest.
        /// </summary>
        private IList<DtoRik83DataHelper> InnerGetRik83Helpers2(string queryPart, IEnumerable<long> ids, StudyYear studyYear, DateTime date, bool fresh, IList<Ou> ouList)
        {
            // Only active rates that are not inner-secondary count here, with the same date rule
            // as the worker query.
            var helpersQuery = session.CreateQuery(@"select st.Worker.Id, j, st.Worker.Education, r, st.Id from Stavka st inner join st.Job j left join st.Rating r
where (:date between st.Period.BeginDate and st.Period.EndDate or :date > st.Period.BeginDate and st.Period.EndDate is null) and st.JobType <> :innerSecondary" + queryPart)
                .SetParameter("date", date).SetParameter("innerSecondary",
                                                         JobType.InnerSecondary);

            // Builds a per-worker map of job, education and rating taken from the newest such rate
            // by id.
            var hh =
                GetObjects<object[]>(helpersQuery, "ids", ids).Select(
                    t => new
                        {
                            WorkerId = Convert.ToInt64(t[0]),
                            Job = (Job)t[1],
                            Education = ((EducationType?)t[2]).ConvertEducation(),
                            Rating = (WorkerRating)t[3],
                            StavkaId = Convert.ToInt64(t[4])
                        })
                    .GroupBy(t => t.WorkerId).ToDictionary(t => t.Key,
                                                           t =>
                                                           {
                                                               var last = t.OrderByDescending(s => s.StavkaId).FirstOrDefault();
                                                               return last == null ? null : new
                                                                   {
                                                                       last.WorkerId,
                                                                       last.Job,
                                                                       last.Education,
                                                                       last.Rating
                                                                   };
                                                           });
            IList<Rik83DataHelper> helpers;
            // In the fresh path, workers with no qualifying active rate get no helper at all.
            if (fresh)
            {
                helpers = InnerGetRik83Helpers(hh.Keys, studyYear);
            }
            else
            {
                // Stored helpers may include workers with no active rate; these stay in the
                // result, but their job fields are not overwritten below.
                helpers = ReportDataHelperDao.GetForRik83(ouList, studyYear);
                var ee = hh.Keys.Except(helpers.Select(t => t.Worker.Id));
                if (ee.Any())
                {
                    helpers.AddRange(InnerGetRik83Helpers(ee, studyYear));
                }
            }

            // Lookup tables from enum values to display entries, used for the available profile
            // subjects and the education text.
            var subjectTypeDict = DictionaryService.GetEnum<Rik83SubjectType, Rik83SubjectTypeEx>();
            var eduTypeDict = DictionaryService.GetEnum<EducationType, EducationTypeEx>();

            // Results are sorted by full name for display.
            var result = helpers
                .Select(t => ConverterService.ToDto(t, date))
                .OrderBy(t => t.Fio.LongFio)
                .ToList();

            foreach (DtoRik83DataHelper dtoRik83DataHelper in result)
            {
                var subjectTypes = GetAvailableProfileSubjects(dtoRik83DataHelper.WorkerId, studyYear);
                var subjectTypesEx = subjectTypes.Select(t => subjectTypeDict[t]).ToList();
                dtoRik83DataHelper.AvailableProfileSubjects = subjectTypesEx;

                // Job, education, rating and experience are refreshed from current rates, so they
                // reflect the date rather than the stored data.
                if (hh.ContainsKey(dtoRik83DataHelper.WorkerId))
                {
                    dtoRik83DataHelper.Job = hh[dtoRik83DataHelper.WorkerId].Job.PositionName;
                    // An education value missing from the dictionary shows as an empty string.
                    dtoRik83DataHelper.Education = eduTypeDict.ContainsKey(hh[dtoRik83DataHelper.WorkerId].Education)
                                                       ? eduTypeDict[hh[dtoRik83DataHelper.WorkerId].Education]
                                                       : string.Empty;
                    dtoRik83DataHelper.Rating = hh[dtoRik83DataHelper.WorkerId].Rating;
                    dtoRik83DataHelper.Stazh = GetStazh(dtoRik83DataHelper.WorkerId);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the whole years of the worker's total experience, or 0 when there is no
        /// experience record.
        /// </summary>
        private int GetStazh(long workerId)
        {
            var stazh = session.Linq<Stazh>().SingleOrDefault(t => t.Worker.Id == workerId);
            if (stazh == null)
            {
                return 0;
            }

            return stazh.TotalStazh.Years;
        }

        /// <summary>
        /// Returns zero, one or two subject types: ForeignYazik when the worker teaches a subject
        /// from class 4 or lower and is class master of such a class this year, plus the type
        /// derived from the subject list when it is not null. An empty subject list gives an empty
        /// result.
        /// </summary>
        public IList<Rik83SubjectType> GetAvailableProfileSubjects(long workerId, StudyYear studyYear)
        {
            var subjects = GetSubjectList(workerId, studyYear);
            var result = new List<Rik83SubjectType>();

            if (subjects.Any())
            {
                var subjectType = Rik83Helper.GetRik83SubjectType(subjects);

                // для Иностранных языков
                if (subjects.Any(t => t.MinClass <= ClassType.Class4) && IsClassRukIn(workerId,
                    studyYear, ClassType.Unknown, ClassType.Class4))
                {
                    result.Add(Rik83SubjectType.ForeignYazik);
                }

                if (subjectType != null)
                {
                    result.Add(subjectType.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// True when the worker is class master of at least one class of the study year whose class
        /// type lies in the inclusive range.
        /// </summary>
        private bool IsClassRukIn(long workerId, StudyYear studyYear, ClassType from, ClassType to)
        {
           return session.CreateQuery(@"select count(sc.Id) from SchoolClass sc
where sc.StudyPlan.StudyYear.Id=:studyYearId
and sc.ClassType between :from and :to
and sc.ClassMaster.Id=:workerId").SetParameter("workerId", workerId)
                .SetParameter("studyYearId", studyYear.Id).SetParameter("from", from).SetParameter("to", to).UniqueResult<long>() > 0;
        }

        /// <summary>
        /// Chooses one profile subject for default helpers, or null when none is available.
        /// </summary>
        private Rik83SubjectType? GetTeacherProfile(long workerId, StudyYear studyYear)
        {
            var types = GetAvailableProfileSubjects(workerId, studyYear);

            if (types.Any())
            {
                // The list holds at most ForeignYazik and one other type, so when ForeignYazik is
                // absent exactly one entry remains, and Single cannot fail.
                return types.Any(t => t == Rik83SubjectType.ForeignYazik) ? Rik83SubjectType.ForeignYazik : types.Single();
            }

            return null;
        }

        /// <summary>
        /// Maps a five-column row, in the order id, group subject, hours, minimum class and text,
        /// to a subject info record.
        /// </summary>
        private static Rik83SubjectInfo SubjectInnersToRik83SubjectInfoMapper(object[] t)
        {
            return new Rik83SubjectInfo
            {
                SubjectInnerId = Convert.ToInt64(t[0]),
                GroupSubject = (GroupSubject)t[1],
                Hours = Convert.ToDouble(t[2]),
                MinClass = (ClassType)t[3],
                Text = t[4].ToString()
            };
        }
    }
}
