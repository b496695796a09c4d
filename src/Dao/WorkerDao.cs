using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Orders;
using Contracts.DTO.WorkersPad;
using DB.Dao.Interfaces;
using DB.Objects;
using NHibernate;

namespace DB.Dao
{
    /// <summary>
    /// Data access for workers. A worker is current on a date when one of the worker's positions
    /// (Stavka) covers it, both ends included; a teacher holds a position of the teacher job group.
    /// </summary>
    public class WorkerDao : BaseDao<Worker>, IWorkerDao
    {
        private const string OrderByFio = " order by w.Person.Fio.Family, w.Person.Fio.Name, w.Person.Fio.Surname";

        /// <summary>
        /// Current positions grouped by job and kind of work, with the number of distinct workers.
        /// </summary>
        public IList<DtoJobsTreeItem> GetJobsSummary(long ouId, DateTime now)
        {
            return session.CreateQuery(@"select s.Job.Id, s.Job.PositionName, s.JobType, count(distinct s.Worker.Id)
from Stavka s
where s.Worker.Ou.Id = :ouId and :now between s.Period.BeginDate and s.Period.EndDate
group by s.Job.Id, s.Job.PositionName, s.JobType
order by s.Job.PositionName")
                .SetParameter("ouId", ouId)
                .SetParameter("now", now)
                .List<object[]>()
                .Select(t => new DtoJobsTreeItem
                                 {
                                     JobId = (long)t[0],
                                     Text = (string)t[1],
                                     JobType = (JobType)t[2],
                                     Count = (long)t[3]
                                 })
                .ToList();
        }

        public int GetNewWorkersCount(long ouId)
        {
            return GetNewWorkers(ouId).Count;
        }

        public int GetOldWorkersCount(long ouId, DateTime now)
        {
            return GetOldWorkers(ouId, now).Count;
        }

        /// <summary>
        /// Worker codes look like "number/ouCode"; the largest number before the slash is returned,
        /// or 0 when the school has no coded worker. A part that is not a number counts as 0.
        /// </summary>
        public long GetLastKiasuoCodeNumber(string ouCode)
        {
            var suffix = "/" + ouCode;
            return session.CreateQuery("select w.KiasuoCode from Worker w where w.KiasuoCode like :pattern")
                .SetParameter("pattern", "%" + suffix)
                .List<string>()
                .Select(code =>
                            {
                                long number;
                                return long.TryParse(code.Substring(0, code.Length - suffix.Length), out number) ? number : 0;
                            })
                .DefaultIfEmpty(0)
                .Max();
        }

        public IList<DtoWorkerGridItem> GetWorkersByJob(long ouId, long jobId, JobType jobType, DateTime now)
        {
            return WorkersWithStavka("and s.Job.Id = :jobId and s.JobType = :jobType", ouId, now)
                .SetParameter("jobId", jobId)
                .SetParameter("jobType", jobType)
                .List<Worker>()
                .Select(ToGridItem)
                .ToList();
        }

        /// <summary>
        /// Current workers whose first position began a year or more before now.
        /// </summary>
        public IList<DtoWorkerGridItem> GetOldWorkers(long ouId, DateTime now)
        {
            return WorkersWithStavka(@"and exists (select f.Id from Stavka f
where f.Worker = w and f.Period.BeginDate <= :yearAgo)", ouId, now)
                .SetParameter("yearAgo", now.AddYears(-1))
                .List<Worker>()
                .Select(ToGridItem)
                .ToList();
        }

        /// <summary>
        /// Current workers whose first position began less than a year before now.
        /// </summary>
        public IList<DtoWorkerGridItem> GetNewWorkers(long ouId)
        {
            var now = DateTime.Now;
            return WorkersWithStavka(@"and not exists (select f.Id from Stavka f
where f.Worker = w and f.Period.BeginDate <= :yearAgo)", ouId, now)
                .SetParameter("yearAgo", now.AddYears(-1))
                .List<Worker>()
                .Select(ToGridItem)
                .ToList();
        }

        public IList<DtoWorker> GetCurrentDtoWorkers(long ouId, DateTime now)
        {
            return GetCurrentWorkers(ouId, now).Select(w => w.ToDtoWorker()).ToList();
        }

        public IList<Worker> GetCurrentWorkers(long ouId, DateTime now)
        {
            return WorkersWithStavka(string.Empty, ouId, now).List<Worker>();
        }

        /// <summary>
        /// Teachers among the current workers who teach the subject (Worker.Subjects).
        /// </summary>
        public IList<DtoWorker> GetTeachers(long ouId, DateTime now, long subjectId)
        {
            return WorkersWithStavka(@"and s.Job.JobGroup = :teacher
and exists (select ws.Id from Worker tw join tw.Subjects ws where tw = w and ws.Id = :subjectId)", ouId, now)
                .SetParameter("teacher", JobGroupType.Uchitel)
                .SetParameter("subjectId", subjectId)
                .List<Worker>()
                .Select(w => w.ToDtoWorker())
                .ToList();
        }

        /// <summary>
        /// Any kind of work counts, so part-timers' teacher positions are included.
        /// </summary>
        public IList<DtoWorker> GetTeachers(long ouId, DateTime now)
        {
            return GetCurrentTeachers(ouId, now).Select(w => w.ToDtoWorker()).ToList();
        }

        /// <summary>
        /// Current positions of the director and management job groups, the ones that may sign
        /// orders (OrderInfo.Boss is such a position).
        /// </summary>
        public IList<DtoSigner> GetSigners(long ouId, DateTime now)
        {
            return session.CreateQuery(@"from Stavka s
where s.Worker.Ou.Id = :ouId and :now between s.Period.BeginDate and s.Period.EndDate
and s.Job.JobGroup in (:signerGroups)
order by s.Worker.Person.Fio.Family, s.Worker.Person.Fio.Name")
                .SetParameter("ouId", ouId)
                .SetParameter("now", now)
                .SetParameterList("signerGroups", new List<JobGroupType> { JobGroupType.Director, JobGroupType.Rukovoditel })
                .List<Stavka>()
                .Select(s => new DtoSigner
                                 {
                                     Id = s.Id,
                                     Fio = s.Worker.Person.Fio,
                                     Job = s.Job.PositionName
                                 })
                .ToList();
        }

        public bool HasVacation(long workerId, DateTime vacationBeginDate, DateTime vacationEndDate)
        {
            return VacationQuery(string.Empty, workerId, vacationBeginDate, vacationEndDate)
                .UniqueResult<long>() > 0;
        }

        public bool HasVacation(long workerId, DateTime vacationBeginDate, DateTime vacationEndDate, VacationType vacationType)
        {
            return VacationQuery("and v.ExtraVacationType.Id = :vacationTypeId", workerId, vacationBeginDate, vacationEndDate)
                .SetParameter("vacationTypeId", vacationType.Id)
                .UniqueResult<long>() > 0;
        }

        /// <summary>
        /// Workers of the school whose name parts start with the given ones, case-insensitively;
        /// null parts and a null date are left out. The date matches the birth day whatever the
        /// time of day.
        /// </summary>
        public IList<Worker> FindWorkers(string family, string name, string patronymic, DateTime? date, long ouId)
        {
            var hql = new StringBuilder("from Worker w where w.Ou.Id = :ouId");
            if (family != null)
                hql.Append(" and upper(w.Person.Fio.Family) like :family");
            if (name != null)
                hql.Append(" and upper(w.Person.Fio.Name) like :name");
            if (patronymic != null)
                hql.Append(" and upper(w.Person.Fio.Surname) like :patronymic");
            if (date != null)
                hql.Append(" and w.Person.BirthDate >= :dayBegin and w.Person.BirthDate < :dayEnd");

            IQuery query = session.CreateQuery(hql + OrderByFio).SetParameter("ouId", ouId);
            if (family != null)
                query.SetParameter("family", family.ToUpper() + "%");
            if (name != null)
                query.SetParameter("name", name.ToUpper() + "%");
            if (patronymic != null)
                query.SetParameter("patronymic", patronymic.ToUpper() + "%");
            if (date != null)
                query.SetParameter("dayBegin", date.Value.Date).SetParameter("dayEnd", date.Value.Date.AddDays(1));
            return query.List<Worker>();
        }

        public int GetCountTeachers(long ouId, DateTime date)
        {
            return GetCurrentTeachers(ouId, date).Count;
        }

        /// <summary>
        /// Distinct teachers of the lessons given to the class's groups who hold a position in the
        /// school on the date.
        /// </summary>
        public IList<long> GetTeacherIds(long schoolClassId, DateTime date, long ouId)
        {
            return session.CreateQuery(@"select distinct l.Teacher.Id
from LessonsInGroup lig join lig.Lesson l
where lig.Group.SchoolClass.Id = :schoolClassId and l.Teacher.Ou.Id = :ouId
and exists (select s.Id from Stavka s where s.Worker = l.Teacher
            and :date between s.Period.BeginDate and s.Period.EndDate)")
                .SetParameter("schoolClassId", schoolClassId)
                .SetParameter("ouId", ouId)
                .SetParameter("date", date)
                .List<long>();
        }

        /// <summary>
        /// True if the teacher gives a lesson to a group of a day (not evening) class open on the
        /// date.
        /// </summary>
        public bool HasAnyDayClasses(long teacherId, DateTime date)
        {
            return session.CreateQuery(@"select count(lig.Id)
from LessonsInGroup lig
where lig.Lesson.Teacher.Id = :teacherId
and lig.Group.SchoolClass.EducationFormType not in (:eveningForms)
and :date between lig.Group.SchoolClass.Period.BeginDate and lig.Group.SchoolClass.Period.EndDate")
                .SetParameter("teacherId", teacherId)
                .SetParameterList("eveningForms", new List<EducationFormType>
                                                      {
                                                          EducationFormType.Evening,
                                                          EducationFormType.ExtramuralEvening,
                                                          EducationFormType.ExtramuralOutdoor
                                                      })
                .SetParameter("date", date)
                .UniqueResult<long>() > 0;
        }

        private IList<Worker> GetCurrentTeachers(long ouId, DateTime now)
        {
            return WorkersWithStavka("and s.Job.JobGroup = :teacher", ouId, now)
                .SetParameter("teacher", JobGroupType.Uchitel)
                .List<Worker>();
        }

        /// <summary>
        /// Workers of the school with a position covering now, by name. stavkaCondition is a fixed
        /// HQL fragment over the position s and the worker w; its parameters are set by the caller.
        /// </summary>
        private IQuery WorkersWithStavka(string stavkaCondition, long ouId, DateTime now)
        {
            return session.CreateQuery(@"from Worker w where w.Ou.Id = :ouId
and exists (select s.Id from Stavka s where s.Worker = w
            and :now between s.Period.BeginDate and s.Period.EndDate " + stavkaCondition + ")" + OrderByFio)
                .SetParameter("ouId", ouId)
                .SetParameter("now", now);
        }

        /// <summary>
        /// Counts the worker's leaves overlapping the range, both ends included.
        /// </summary>
        private IQuery VacationQuery(string condition, long workerId, DateTime beginDate, DateTime endDate)
        {
            return session.CreateQuery(@"select count(v.Id) from Vacation v
where v.Worker.Id = :workerId
and v.VacationPeriod.BeginDate <= :endDate and v.VacationPeriod.EndDate >= :beginDate " + condition)
                .SetParameter("workerId", workerId)
                .SetParameter("beginDate", beginDate)
                .SetParameter("endDate", endDate);
        }

        private static DtoWorkerGridItem ToGridItem(Worker worker)
        {
            return new DtoWorkerGridItem
                       {
                           Id = worker.Id,
                           Fio = worker.Person.Fio,
                           BirthDate = worker.Person.BirthDate,
                           RegistryNumber = worker.RegistryNumber
                       };
        }
    }
}
