/*
 * Reads school (Ou) data through NHibernate. It covers subjects and lessons of a study plan with
 * per-group student counts, region and group OU lists, teacher and student head counts on a date,
 * and the next free KiasuoCode. Most methods run one HQL query on the session inherited from
 * BaseDao and return entities or DTOs built in the select clause. GetLessonsForSubject adds three
 * more queries per lesson through CreateNumberOfStudentsInfo. GetOuList chains GetRegionOus with a
 * load of each OU. The export query opens its own stateless session and uses raw SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.Exceptions;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.LessonsPad;
using Contracts.DTO.SchoolBus;
using Contracts.DTO.Statistics;
using DB.Objects;
using DB.Dao.Interfaces;
using NHibernate;
using NHibernate.Linq;

namespace DB.Dao
{
    public partial class OuDao : BaseDao<Ou>, IOuDao
    {
        /// <summary>
        /// UniqueResult yields null when no OU is bound to the server and throws if several are.
        /// </summary>
        public Ou Get(ApplicationServer server)
        {
            return session.CreateQuery("from Ou ou where ou.ApplicationServer=?").SetParameter(0, server).UniqueResult<Ou>();
        }

        public IList<DtoSubject> GetUsedSubjects(long studyPlanId)
        {
            // Every group of the plan's classes is joined to its lessons, so a subject taught in
            // several groups or lessons comes back once per pairing; the dictionary below
            // collapses those repeats.
            var list = session.CreateQuery(
                    @"select new DtoSubject(lig.Lesson.Subject.Id,lig.Lesson.Subject.Text,lig.Lesson.Subject.GroupSubject)
                      from StudentGroup sg, LessonsInGroup lig
                      where sg.SchoolClass.StudyPlan.Id = :id 
                        and lig.Group=sg")
                .SetParameter("id", studyPlanId)
                .List<DtoSubject>();
           
            // Keeps the first DTO seen for each subject Id; for example, Math returned for groups
            // 5A and 5B is kept once.
            var dict = new Dictionary<long, DtoSubject>();
            foreach(DtoSubject subj in list)
            {
                if (!dict.ContainsKey(subj.Id))
                {
                    dict.Add(subj.Id, subj);
                }
            }
            List<DtoSubject> asList = new List<DtoSubject>(dict.Values);
            // Case-insensitive order by subject text, done by comparing upper-cased copies.
            asList.Sort(delegate(DtoSubject x, DtoSubject y)
            {
                return x.Subject.ToUpper().CompareTo(y.Subject.ToUpper());
            });
            return asList;
            
        }

        /// <summary>
        /// Returns each distinct lesson of the subject in the plan, with per-group and total
        /// student counts as of now, sorted by teacher.
        /// </summary>
        public IList<DtoLessonBySubject> GetLessonsForSubject(long subjectId, long studyPlanId, DateTime now)
        {
            var list = session.CreateQuery(
                    @"select lig.Lesson
                      from StudentGroup sg, LessonsInGroup lig
                      where sg.SchoolClass.StudyPlan.Id = :studyPlanId 
                      and lig.Group=sg and lig.Lesson.Subject.Id = :subjectId")
                .SetParameter("subjectId", subjectId)
                .SetParameter("studyPlanId", studyPlanId)
                .List<Lesson>();

            var dict = new Dictionary<long, DtoLessonBySubject>();
            foreach (Lesson lesson in list)
            {
                // The query returns a lesson once per group of the plan it is linked to. Only its
                // first occurrence is converted, which also keeps the three count queries from
                // running twice for it.
                if (!dict.ContainsKey(lesson.Id))
                {
                    DtoLessonBySubject result = lesson.ToDtoLessonBySubject();
                    // Fills StudentsByGroups and TotalStudents on the DTO; the date decides which
                    // class enrolments count.
                    CreateNumberOfStudentsInfo(result, now);
                    dict.Add(result.LessonId, result);
                }
            }
            List<DtoLessonBySubject> asList = new List<DtoLessonBySubject>(dict.Values);
            asList.Sort(delegate(DtoLessonBySubject x, DtoLessonBySubject y)
                            {
                                // Lessons are ordered by the teacher's short name,
                                // case-insensitive; lessons without a teacher come last.
                                if (x.Teacher != null && y.Teacher != null)
                                {
                                    return x.Teacher.Fio.ShortFio.ToUpper().CompareTo(y.Teacher.Fio.ShortFio.ToUpper());
                                }
                                else
                                {
                                    // Reached when at least one teacher is missing: false sorts
                                    // before true, and two teacherless lessons compare equal.
                                    return (x.Teacher == null).CompareTo(y.Teacher == null);
                                }
                            });
            return asList;

        }

        /// <summary>
        /// Includes subjects of this OU and shared ones with no OuId, limited to the given group
        /// and sorted by text in the query.
        /// </summary>
        public IList<Subject> GetSubjectsForGroup(GroupSubject group, long ouId)
        {
            return session.CreateQuery(
                    @"from Subject s                      
                      where (s.OuId = :id  or s.OuId is null)
                      and  s.GroupSubject = :group
                      order by s.Text")
                .SetParameter("id", ouId)
                .SetParameter("group", group)
                .List<Subject>();
        }
        
        public IList<Vacancy> GetVacancyList(long ouId)
        {
            return session.CreateQuery(
                    @"from Vacancy v                      
                      where v.Ou.Id = :id
                      order by v.SubjectVacancy")
                .SetParameter("id", ouId)
                .List<Vacancy>();
        }

        public IList<DtoCabinetSecurity> GetCabinetSecurityList(long ouId)
        {
            var list = session.CreateQuery(
                              @"from CabinetSecurity cs                      
                      where cs.Ou.Id = :id")
                             .SetParameter("id", ouId)
                             .List<CabinetSecurity>();
            // Entities are mapped to DTOs after the query, one ToDto call per row.
            return list.Select(c => c.ToDto()).ToList();
        }

        public IList<DtoSchoolBus> GetSchoolBusList(long ouId)
        {
            throw new NotImplementedException("нужно раскомментировать");
        }

        /// <summary>
        /// Finds OUs whose application server is a child of the passport's server; the passport id
        /// is bound to the positional parameter.
        /// </summary>
        public IList<DtoOu> GetRegionOus(long muoPassportId)
        {
            var list = session.CreateQuery("select new DtoOu(ou.Id, ou.OuName, ou.OuShortName,ou.KiasuoCode, ou.IsActive) from Ou ou, MuoPassport mp " +
                                           "where mp.Id=? and ou.ApplicationServer in elements(mp.ApplicationServer.Children)")
                .SetParameter(0, muoPassportId)
                .List<DtoOu>();
            // Only inactive OUs get a Status: the latest OuStatus by ChangeDate, or the default
            // when none exists. This costs one extra query per inactive OU, and active ones are
            // not touched here.
            foreach (var dtoOu in list)
                if (!dtoOu.IsActive)
                    dtoOu.Status =
                        session.Linq<OuStatus>().Where(s => s.Ou.Id == dtoOu.Id).OrderByDescending(s => s.ChangeDate).
                            Select(s => s.Status).FirstOrDefault();
            return list;
        }

        /// <summary>
        /// Returns every OU whose server shares this OU's server GroupCode, which includes the OU
        /// itself; with no code it returns just this OU's DTO.
        /// </summary>
        public IList<DtoOu> GetGroup(long ouId)
        {
            string groupCode = session.CreateQuery("select a.GroupCode from Ou ou, ApplicationServer a where ou.ApplicationServer.Id=a.id and ou.Id=:ouId")
                .SetParameter("ouId", ouId)
                .UniqueResult<string>();
            if (!String.IsNullOrEmpty(groupCode))
                return session.CreateQuery(@"
select new DtoOu(ou.Id, ou.OuName, ou.OuShortName, ou.KiasuoCode, ou.IsActive)
from Ou ou, ApplicationServer a
where a.GroupCode=:groupcode and ou.ApplicationServer.Id=a.Id")
                    .SetParameter("groupcode", groupCode)
                    .List<DtoOu>();

            // The single element is null if no OU has ouId, since UniqueResult returns null when
            // there is no row.
            return new List<DtoOu> { GetDto(ouId) };
        }

        public DtoOu GetDto(long ouId)
        {
            return session.CreateQuery("select new DtoOu(ou.Id, ou.OuName, ou.OuShortName, ou.KiasuoCode, ou.IsActive) from Ou ou where ou.Id=?")
                .SetParameter(0, ouId)
                .UniqueResult<DtoOu>();
        }

        /// <summary>
        /// Seeds each group name of the lesson with zero, overwrites those counts with students
        /// enrolled on 'now', then sets the total. Seeding comes first so that groups with no
        /// current students still appear with 0.
        /// </summary>
        private void CreateNumberOfStudentsInfo(DtoLessonBySubject result, DateTime now)
        {
            // Grouping by text returns each group name once, so the Add calls below never see the
            // same name twice.
            IList<string> groupNames = 
                session.CreateQuery(
                    @"select sg.Text
                      from StudentGroup sg, LessonsInGroup lig
                      where lig.Group=sg 
                      and lig.Lesson.Id = :lessonId
                      group by sg.Text")
                    .SetParameter("lessonId", result.LessonId)
                    .List<string>();
            
            foreach (string groupName in groupNames)
            {
                result.Lesson.StudentsByGroups.Add(groupName, 0);    
            }
            
            // Counts membership rows per group for students whose enrolment in the group's class
            // covers 'now'. Groups with no such student return no row and keep their zero.
            IList<StudentCountHelper> rowCounts =
                session.CreateQuery(
                    @"select new StudentCountHelper(sg.Text, count(sig.Id))
                      from StudentGroup sg, LessonsInGroup lig, StudentInClass stc, StudentInClassGroup sig
                      where lig.Group=sg 
                      and sig.StudentInClass = stc  
                      and sig.Group = sg  
                      and stc.SchoolClass = sg.SchoolClass
                      and :now between stc.Period.BeginDate and stc.Period.EndDate 
                      and lig.Lesson.Id = :lessonId
                      group by sg.Text")
                    .SetParameter("lessonId", result.LessonId)
                    .SetParameter("now", now)
                    .List<StudentCountHelper>();

            foreach (StudentCountHelper rowCount in rowCounts)
            {
                // Keys come from the same sg.Text grouping as the seeding query, so each row
                // updates an existing entry.
                result.Lesson.StudentsByGroups[rowCount.GroupName] = rowCount.Count;
            }

            // Counts distinct current enrolments in the classes of all the lesson's groups. A
            // student in two groups of the lesson therefore counts once, and only class enrolment
            // is required, not group membership.
            long totalStudentsCount = (long)session.CreateQuery(
                    @"select count(distinct stc.Id)
                      from StudentGroup sg, LessonsInGroup lig, StudentInClass stc
                      where lig.Group=sg and stc.SchoolClass = sg.SchoolClass
                      and :now between stc.Period.BeginDate and stc.Period.EndDate 
                      and lig.Lesson.Id = :lessonId")
                 .SetParameter("lessonId", result.LessonId)
                 .SetParameter("now", now)
                .UniqueResult();
            // The count arrives as a boxed long, so it is unboxed to long before narrowing to int.
            result.Lesson.TotalStudents = (int)totalStudentsCount;
        }

        /// <summary>
        /// Counts distinct workers of this OU with a Stavka active a few seconds after currentDate,
        /// whose job id is in the listed set or who have at least one subject.
        /// </summary>
        public int GetCountTeacherInOu(Ou ou, DateTime currentDate)
        {
            // время окончания записи в увольненных из педагогов = 0:00 дня увольнения
            // тогда, например, при приказе об увольнении с 7.10.2014, его время окончания устанавливается в 7.10.2014 0:00.
            // но сотрудник с этой ставкой по сути работает еще 7.10.2014, поэтому сотрудник будет засчитываться уволенным уже на (как минимум) 7.0.2014 0:00:01
            // для того чтобы не учитывать этого сотрудника накидываем текущему времени несколько секунд, чтобы приказ уже не попадал в выборку периодов
             
            var q = session.CreateQuery(@"select count(distinct s.Worker.Id) from Stavka s
				where :date between s.Period.BeginDate and s.Period.EndDate 
                and (s.Job.Id in (1, 2, 80, 81)
                     or exists elements(s.Worker.Subjects))
                and s.Worker.Ou = :ou")
				.SetParameter("date", currentDate.AddSeconds(3))
				.SetParameter("ou", ou);
			// The count is a boxed long; it has to be unboxed to long first, because a direct
			// (int) cast of the object throws InvalidCastException.
			return (int)(long)q.UniqueResult();
        }

        /// <summary>
        /// Counts distinct StudentInOu rows active on the date whose student also has a class
        /// enrolment active on the date. Counting sio.Id distinct stops a student with several
        /// matching enrolments from being counted twice.
        /// </summary>
        public long GetCountOfStudentsInOu(long ouId, DateTime date)
        {
            return session.CreateQuery(@"
select count(distinct sio.Id) 
from StudentInOu sio, StudentInClass sic
where sio.Ou.Id=:ouId and :date between sio.Period.BeginDate
 and sio.Period.EndDate and sio.Student = sic.Student
 and :date between sic.Period.BeginDate and sic.Period.EndDate 
")
                .SetParameter("date", date)
                .SetParameter("ouId", ouId)
                .UniqueResult<long>();
        }

        public string GetKiasuoCode(long ouId)
        {
            return session.CreateQuery("select o.KiasuoCode from Ou o where o.Id = ?")
                .SetParameter(0, ouId)
                .UniqueResult<string>();
        }

        /// <summary>
        /// Uses the same counting rule as GetCountOfStudentsInOu, grouped per OU whose server's
        /// parent is the region server. OUs with no counted student yield no row, and rows are
        /// sorted by KiasuoCode.
        /// </summary>
        public IList<DtoOuWithCount> GetOuListWithStudentsCount(long regionAppServerId, DateTime date)
        {
            var list = session.CreateQuery(@"select sio.Ou.Id, sio.Ou.KiasuoCode, sio.Ou.OuShortName, count(distinct sio.Id) 
                                    from StudentInOu sio, StudentInClass sic 
                                    where sio.Ou.ApplicationServer.Parent.Id = :parent 
                                    and :date between sio.Period.BeginDate
                                    and sio.Period.EndDate and sio.Student = sic.Student
                                    and :date between sic.Period.BeginDate and sic.Period.EndDate
                                    group by sio.Ou.Id, sio.Ou.KiasuoCode, sio.Ou.OuShortName
                                    order by sio.Ou.KiasuoCode").SetParameter("parent", regionAppServerId)
                .SetParameter("date", date).List<object[]>();

            // Array positions follow the select list: id, code, short name, count.
            return list.Select(os => new DtoOuWithCount
                                         {
                                             Id = (long) os[0], 
                                             KiasuoCode = (string) os[1], 
                                             Name = (string) os[2], 
                                             StudentCount = (long) os[3]
                                         }).ToList();
        }
        
        /// <summary>
        /// UniqueResult gives null when the query returns no row, for example for an unknown ouId.
        /// </summary>
        public OuClass? GetOuClass(long ouId)
        {
            return session.CreateQuery("select o.Passport.OuClass from Ou o where o.Id=:ouId")
                .SetParameter("ouId", ouId)
                .UniqueResult<OuClass?>();
        }

        /// <summary>
        /// Takes the highest code sharing the first two characters of the server code, rounds it up
        /// to a multiple of 10, then adds 10: max '5412' becomes 5422, 542.2 is ceiled to 543,
        /// giving 5430; max '5410' gives 5420. The server code needs at least two characters, and
        /// the max must parse as a long; with no match it is null and long.Parse throws.
        /// </summary>
        public long GetNextKiasuoCode(ApplicationServer appServ)
        {
            var prefix = appServ.Code.Substring(0, 2);
            var maxKiasuoString = session.CreateQuery("select max(o.Code) from SchoolAppServer o where o.Code like :prefix")
                .SetParameter("prefix", prefix + "%")
                .UniqueResult<string>();

            var maxKiasuoCode = long.Parse(maxKiasuoString) + 10;

            return ((long)Math.Ceiling(maxKiasuoCode / 10.0)) * 10;

        }

        /// <summary>
        /// Same projection as GetDto, but keyed by the OU's application server id.
        /// </summary>
        public DtoOu GetDtoByAppServerId(long appServerId)
        {
            return session.CreateQuery("select new DtoOu(ou.Id, ou.OuName, ou.OuShortName, ou.KiasuoCode, ou.IsActive) from Ou ou where ou.ApplicationServer.Id=?")
                .SetParameter(0, appServerId).UniqueResult<DtoOu>();
        }

        /// <summary>
        /// Returns one row per combination of student enrolment, group, lesson, mark type and mark.
        /// Only enrolments active on the date whose entry order belongs to the OU are included.
        /// </summary>
        public IEnumerable<object[]> GetDataForProverimExport(long ouId, DateTime date)
        {
            using (IStatelessSession ss = SessionFactory.OpenStatelessSession())
            {
                // List executes at once, so the rows are loaded before the using block disposes
                // the session. The left joins keep students without groups, lessons or marks, with
                // nulls in those columns.
                return ss.CreateSQLQuery(
@"select
    s.id, s.fio_family, s.fio_name, s.fio_surname, s.sex_id,
    sic.study_type,
    sc.class_type, sc.letter, sc.smena_type_id,
    cm.fio_family as worker_family, cm.fio_name as worker_name, cm.fio_surname as worker_surname,
    l.id as l_id, sb.text as sb_text, lt.text as lt_text, sh.hours_federal, sh.hours_regional, sh.hours_ou,
    sg.text as sg_text,
    tc.fio_family as teacher_family, tc.fio_name as teacher_name, tc.fio_surname as teacher_surname,
    mt.description, sm.mark, sm.absence_with_reason, sm.absence_without_reason, sm.absence_sick
from student_in_class sic 
     join student s on (s.id=sic.student_id)
     join order_info oi on (oi.id = sic.order_in_id)
     left join student_in_class_group sig on (sig.student_in_class_id=sic.id)
     left join student_group sg on (sig.student_group_id=sg.id)
     left join lessons_in_group lig on (lig.student_group_id = sig.student_group_id)
     left join lesson l on (lig.lesson_id=l.id)
     left join dx_lesson_type lt on (l.lesson_type_id=lt.id)
     left join subject sb on (sb.id=l.subject_id)
     left join subject_hours sh on (sh.id=l.subject_hours_id)
     left join worker tc on (tc.id = l.worker_id)
     left join school_class sc on (sc.id=sic.school_class_id)
     left join worker cm on (sc.class_master_id=cm.id)
     left join mark_type mt on (l.id=mt.lesson_id and mt.standard_mark_type_id is not null)
     left join student_mark sm on (sm.student_id=s.id and sm.mark_type_id=mt.id)
where
     :date between sic.period_begin_date and sic.period_end_date
     and oi.ou_id = :ou").SetParameter("ou", ouId).SetParameter("date", date).List<object[]>();
            }
        }

        /// <summary>
        /// Resolves the MuoPassport of the region server, then filters its region OUs through the
        /// overload below.
        /// </summary>
        public IList<Ou> GetOuList(long appServerId, ReportType reportType, bool excludeNonstateOus)
        {
            var muoPassportId = session.CreateQuery("select mp.Id from MuoPassport mp where mp.ApplicationServer.Id=:appServerId")
                               .SetParameter("appServerId", appServerId)
                               .UniqueResult<long>();

            return GetOuList(GetRegionOus(muoPassportId), reportType, excludeNonstateOus);
        }

        /// <summary>
        /// Keeps active OUs plus inactive ones that CheckForExceptions accepts for the report type,
        /// loading each kept OU as an entity with one Get per OU.
        /// </summary>
        public IList<Ou> GetOuList(IList<DtoOu> dtoOuList, ReportType reportType, bool excludeNonstateOus)
        {
            var ouList = new List<Ou>();
            foreach (DtoOu dtoOu in dtoOuList)
            {
                if (dtoOu.IsActive || CheckForExceptions(dtoOu, reportType))
                {
                    Ou ou = Get(dtoOu.Id);
                    // With excludeNonstateOus set, an OU is dropped only when it has a passport
                    // whose PropertyType is in NonstateOus; OUs without a passport stay.
                    if (!excludeNonstateOus || ou.Passport == null || !PropertyType.NonstateOus.Contains(ou.Passport.PropertyType))
                        ouList.Add(ou);
                }
            } 
            
            // An empty result is raised as a ServerValidationException rather than returned, so
            // callers never receive an empty list.
            if (ouList.Count == 0)
                throw new ServerValidationException("Из выбранных ОУ ниодно не подходит для выбранного отчета");

            return ouList;
        }
    }
}
