/*
 * Queries school classes and their enrolments through NHibernate, mostly by study plan, OU, study
 * year, or a date that must fall inside a class's or an enrolment's Period. Most methods return
 * entities. GetDtoList and the two pad-list methods turn them into DTOs; the pad lists also run a
 * second grouped query that counts the StudentInClass rows active on the date for each class.
 * GetClassesWithBadHealth builds its HQL text and its parameters together from flags.
 * DeleteEmptyClass alone works in its own session and transaction instead of the shared session
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Statistics;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;
using NHibernate;
using NHibernate.Param;
using NHibernate.Type;
using NHibernate.Util;
using System.Collections;
using Contracts.DTO.SchoolClass;
using DB.Dao.Linq;
using DtoSchoolClass = Contracts.DTO.DtoSchoolClass;

namespace DB.Dao
{
	public class SchoolClassDao : BaseDao<SchoolClass>, ISchoolClassDao
	{
        /// <summary>
        /// A null classType takes every class of the plan from linq.OnDate(now); otherwise an HQL
        /// query also filters by type. Either way, sorting happens in memory, by ClassType and then
        /// Letter.
        /// </summary>
        public IList<DtoSchoolClass> GetDtoList(long studyPlanId, DateTime now, ClassType? classType)
        {
            var list = classType == null ? GetAllClasses(studyPlanId, now) : GetClassesByClassType(studyPlanId, now, classType.Value);
            return
                (from sc in list
                 orderby sc.ClassType, sc.Letter
                 select sc.ToDtoSchoolClass()).ToList();
        }

        private IList<SchoolClass> GetClassesByClassType(long studyPlanId, DateTime now, ClassType classType)
        {
            // HQL between is inclusive, so a class whose Period begins or ends exactly on now is
            // included.
            return session.CreateQuery(@"from SchoolClass sc
                     where sc.StudyPlan.Id=:studyPlanId and sc.ClassType=:classType
                     and :now between sc.Period.BeginDate and sc.Period.EndDate")
                    .SetInt64("studyPlanId", studyPlanId)
                    .SetParameter("classType", classType)
                    .SetParameter("now", now)
                    .List<SchoolClass>();
        }

	    private IList<SchoolClass> GetAllClasses(long studyPlanId, DateTime now)
	    {
            return (from sc in linq.OnDate(now) where sc.StudyPlan.Id == studyPlanId select sc).ToList();
        }


        public bool HasStudentInClassRecords(long schoolClassId)
        {
            // Counts every enrolment record of the class whatever its Period, so past enrolments
            // also make this true.
            var count = session.CreateQuery(@"select count(sic.Id) 
                     from StudentInClass sic
                     where sic.SchoolClass.Id=:schoolClassId")
                    .SetInt64("schoolClassId", schoolClassId)
                    .UniqueResult<long>();
            return count != 0;
        }


        public void DeleteEmptyClass(long id)
        {
            // Uses a separately opened session with its own transaction, so the deletion commits
            // or rolls back independently of the DAO's shared session.
            using (ISession deleteSession = SessionFactory.OpenSession())
            {
                using (ITransaction transaction = deleteSession.BeginTransaction())
                {
                    try
                    {
                        // The class's student groups are deleted first, by an HQL delete with a
                        // positional parameter, and the class itself is removed afterwards in the
                        // same transaction.
                        deleteSession.Delete("from StudentGroup s where s.SchoolClass.Id = ?", id, NHibernateUtil.Int64);
                        var schoolClass = deleteSession.CreateQuery("from SchoolClass s where s.Id = :schoolClassId")
                            .SetInt64("schoolClassId", id)
                            .UniqueResult<SchoolClass>();

                            deleteSession.Delete(schoolClass);
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // A failure in either delete or in the commit rolls both deletes back and
                        // rethrows the original exception.
                        transaction.Rollback();
                        throw;
                    }
                }                
            }
        }

        /// <summary>
        /// The id parameter is the worker id matched against ClassMaster. There is no date filter,
        /// so classes of the plan come back whatever their Period.
        /// </summary>
        public IList<SchoolClass> GetClassesByClassMaster(long id, long studyPlanId)
        {
            return session.CreateQuery(@"select sc
             from SchoolClass sc
             where sc.StudyPlan.Id=:studyPlanId and
             sc.ClassMaster.Id = :workerId")
                .SetInt64("workerId", id)
                .SetInt64("studyPlanId", studyPlanId)
                .List<SchoolClass>();
        }

        public IList<DtoSchoolClass> GetDtoListByDate(DateTime date)
        {
            // Not restricted to any OU or study plan: returns lightweight DTOs for every class
            // whose Period covers the date, ordered by ClassType.
            return session.CreateQuery(@"select new DtoSchoolClass(sc.Id,sc.ClassType,sc.Letter) 
                     from SchoolClass sc
                     where :date between sc.Period.BeginDate and sc.Period.EndDate
                     order by sc.ClassType")
                    .SetParameter("date", date)
                    .List<DtoSchoolClass>();
        }

        /// <summary>
        /// Uses the same date rule as GetDtoListByDate, limited to the OU through the class's study
        /// plan, and returns entities.
        /// </summary>
        public IList<SchoolClass> GetListByDate(long ouId, DateTime date)
        {
            return session.CreateQuery(@"from SchoolClass sc
                     where :date between sc.Period.BeginDate and sc.Period.EndDate
                     and sc.StudyPlan.Ou.Id = :ouId
                     order by sc.ClassType")
                    .SetParameter("ouId", ouId)
                    .SetParameter("date", date)
                    .List<SchoolClass>();
        }

        /// <summary>
        /// Получить список классов для отображения на ПИ
        /// </summary>
        /// <param name="studyPlanId">Учебный план</param>
        /// <param name="now">Дата</param>
        /// <returns>Список классов</returns>
        public IList<DtoSchoolClassPad> GetClassListForPad(long studyPlanId, DateTime now)
        {
            // The early return skips the count query, whose IN (:list) parameter would otherwise
            // be empty.
            IList<SchoolClass> list = GetAllClasses(studyPlanId, now);
            if (list.Count == 0)
            {
                return new List<DtoSchoolClassPad>();
            }
            // A single grouped query counts the StudentInClass rows active on now for each class,
            // instead of running one query per class.
            IList<object[]> results = session.CreateQuery(@"select sic.SchoolClass.Id, count(*)
                     from StudentInClass sic
                     where sic.SchoolClass.Id in (:list)
                     and :now between sic.Period.BeginDate and sic.Period.EndDate
                     group by sic.SchoolClass.Id")
                .SetParameterList("list", list.Select(sc => sc.Id).ToArray())
                .SetParameter("now", now)
                .List<object[]>();
            var counts = results.ToDictionary(objects => (long)objects[0], values => (long)values[1]);
            // Classes missing from counts have no active enrolment and get 0; for example, classes
            // 10 and 11 with results {10: 25} give 25 and 0. OrderBy is stable, so classes with
            // the same ClassType keep the order GetAllClasses returned.
            return list.Select(sc => sc.ToDtoSchoolClassPad(counts.ContainsKey(sc.Id) ? counts[sc.Id] : 0)).OrderBy(sc => sc.SchoolClass.ClassType).ToList();
        }

        public IList<SchoolClass> GetClassesByStudyPlan(long studyPlanId)
        {
            return session.CreateQuery("from SchoolClass sc where sc.StudyPlan.Id = :spId")
                .SetParameter("spId", studyPlanId)
                .List<SchoolClass>();
        }

        public IList<SchoolClass> GetClassesWithBadHealth(long ouId, bool includePhysically, bool includeMentally, bool includePsycho, bool includeCompensatory,long yearId)
		{
            // The base filter is the classes of the OU's study plans for the given year; the
            // health flags then narrow it.
            var queryString = "from SchoolClass sc where sc.StudyPlan.StudyYear.Id=:studyYearId and sc.StudyPlan.Ou.Id=:ouId";

            // Builds the optional clause: includeMentally and includeCompensatory, for example,
            // give " and (sc.CorrectionType in (:corrTypes) or sc.Compensatory=:Compensatory)".
            // The parentheses stop the or from escaping the year and OU conditions. With all flags
            // false no clause is added, and every class of the OU and year is returned.
            var whereType = includeMentally || includePhysically || includePsycho ? "sc.CorrectionType in (:corrTypes)" : string.Empty;
		    if (includeCompensatory)
		    {
		        if (!whereType.IsNullOrEmpty())
                    whereType += " or ";
                whereType += "sc.Compensatory=:Compensatory";
		    }
            if (!whereType.IsNullOrEmpty())
                queryString += String.Format(" and ({0})", whereType);

		    var query = session.CreateQuery(queryString).SetParameter("studyYearId", yearId).SetParameter("ouId", ouId);

            // Each parameter is set only under the same flags that put its placeholder into the
            // query text, so the text and the parameters stay in step.
            if (includeCompensatory)
                query = query.SetParameter("Compensatory", true);

            if (includeMentally || includePhysically || includePsycho)
            {
                // Collects every CorrectionClassType value that CheckCorrectionType accepts for
                // the three flags and binds them as the IN list.
                var types = Enum.GetValues(typeof(CorrectionClassType)).Cast<CorrectionClassType>()
                    .Where(t=>t.CheckCorrectionType(includePhysically, includeMentally, includePsycho)).ToArray();
                query = query.SetParameterList("corrTypes", types);
            }

            return query.List<SchoolClass>();
		}


	    public IList<SchoolClass> GetDayClassesWithoutCorrection(long studyPlanId, ClassType min, ClassType max)
	    {
            // The ClassType bounds are inclusive; only day-form classes with no correction type
            // are returned.
            return session.CreateQuery(@"from SchoolClass sc
                where sc.StudyPlan.Id = :planId and
                sc.ClassType >= :min and
                sc.ClassType <= :max and
                sc.CorrectionType is null and
                sc.EducationFormType = :dayType")
                .SetParameter("min", min)
                .SetParameter("max", max)
                .SetParameter("planId", studyPlanId)
			    .SetParameter("dayType", EducationFormType.Day)
                .List<SchoolClass>();
	    }


        /// <summary>
        /// Same as GetDayClassesWithoutCorrection but without the CorrectionType condition, so
        /// classes with and without a correction type both come back.
        /// </summary>
        public IList<SchoolClass> GetDayClassesWithCorrection(long studyPlanId, ClassType min, ClassType max)
	    {
            return session.CreateQuery(@"from SchoolClass sc
                where sc.StudyPlan.Id = :planId and
                sc.ClassType >= :min and
                sc.ClassType <= :max and                
                sc.EducationFormType = :dayType")
                .SetParameter("min", min)
                .SetParameter("max", max)
                .SetParameter("planId", studyPlanId)
			    .SetParameter("dayType", EducationFormType.Day)
                .List<SchoolClass>();
	    }


	    public long GetClassesCountByRange(long studyPlanId, ClassType min, ClassType max)
	    {
			// Counts the plan's classes in the inclusive ClassType range, regardless of education
			// form or correction type.
			return session.CreateQuery(@"select count(sc.Id) from SchoolClass as sc 
					where sc.StudyPlan.Id = :planId and
					sc.ClassType >= :min and
					sc.ClassType <= :max")
				.SetParameter("planId", studyPlanId)
				.SetParameter("min", min)
				.SetParameter("max", max)
				.UniqueResult<long>();
	    }

        public IList<SchoolClass> Get(long ouId, long studyYearId)
        {
            // Returns all classes of every study plan the OU has for the year, with no Period
            // filter.
            return session.CreateQuery("from SchoolClass sc where sc.StudyPlan.Ou.Id=:ouId and sc.StudyPlan.StudyYear.Id=:studyYearId")
                .SetParameter("ouId", ouId)
                .SetParameter("studyYearId", studyYearId)
                .List<SchoolClass>();
        }


        public long GetStudentCount(long schoolClassId, DateTime date)
        {
            // Counts the class's StudentInClass rows whose Period covers date; count(p.Student)
            // skips rows with a null student.
            return session.CreateQuery("select count(p.Student) from StudentInClass as p where p.SchoolClass.Id=:classId and :now between p.Period.BeginDate and p.Period.EndDate")
                .SetParameter("classId", schoolClassId)
                .SetParameter("now", date)
                .UniqueResult<long>();
        }

        public IList<DtoSchoolClassInfo> GetSchoolClassListInfo(long ouId, DateTime date)
        {
            // Starts from StudentInClass, so only classes with at least one enrolment active on
            // date appear. The left join keeps classes that have no class master, leaving the
            // three name parts null. StudyPlan sp is joined through the where clause only to
            // filter by OU.
            var tuples = session.CreateQuery(@"select sic.SchoolClass.ClassType, sic.SchoolClass.Letter, count(distinct sic.Id), cm.Person.Fio.Family,  
                    cm.Person.Fio.Name, cm.Person.Fio.Surname
                                    from StudentInClass sic left join sic.SchoolClass.ClassMaster cm, StudyPlan sp 
                                    where sp.Ou.Id = :ouId and sic.SchoolClass.StudyPlan = sp 
                                    and :date between sic.Period.BeginDate and sic.Period.EndDate
                                    group by sic.SchoolClass.ClassType, sic.SchoolClass.Letter, cm.Person.Fio.Family,  
                                        cm.Person.Fio.Name, cm.Person.Fio.Surname
                                    order by sic.SchoolClass.ClassType")
                .SetParameter("ouId", ouId)
                .SetParameter("date", date)
                .List<object[]>();
            // Columns are read by their position in the select. ClassType arrives as a byte and is
            // shown as its number, so 5 becomes "5".
            return tuples.Select(os => new DtoSchoolClassInfo
                                                {
                                                    Number = ((byte)os[0]).ToString(),
                                                    Letter = (string)os[1],
                                                    StudentCount = (long)os[2],
                                                    ClassMasterFio = new Fio
                                                                         {
                                                                             Family = (string)os[3],
                                                                             Name = (string)os[4],
                                                                             Surname = (string)os[5]
                                                                         }
                                                }).ToList();
        }

        public void PrecacheClassEntities(long schoolClassId)
        {
        }

        public bool IsWorkerClassMaster(long schoolClassId, long workerId)
        {
            // Selects a constant; UniqueResult returns null when no row matches, which gives
            // false.
            var classMaster = session.CreateQuery("select 1 from SchoolClass sc where sc.Id = :classId and sc.ClassMaster.Id = :workerId")
                .SetParameter("classId", schoolClassId)
                .SetParameter("workerId", workerId)
                .UniqueResult();
            return classMaster != null;
        }

        public IList<DtoSchoolClassPad> GetClassListForPadForClassMaster(long studyPlanId, DateTime date, long workerId)
        {
            // Classes come from GetClassesByClassMaster, which has no date filter, so each class
            // the worker masters in the plan is listed whatever its Period. Counting and ordering
            // then work as in GetClassListForPad.
            IList<SchoolClass> list = GetClassesByClassMaster(workerId,studyPlanId);
            if (list.Count == 0)
            {
                return new List<DtoSchoolClassPad>();
            }
            IList<object[]> results = session.CreateQuery(@"select sic.SchoolClass.Id, count(*)
                     from StudentInClass sic
                     where sic.SchoolClass.Id in (:list)
                     and :now between sic.Period.BeginDate and sic.Period.EndDate
                     group by sic.SchoolClass.Id")
                .SetParameterList("list", list.Select(sc => sc.Id).ToArray())
                .SetParameter("now", date)
                .List<object[]>();
            var counts = results.ToDictionary(objects => (long)objects[0], values => (long)values[1]);
            return list.Select(sc => sc.ToDtoSchoolClassPad(counts.ContainsKey(sc.Id) ? counts[sc.Id] : 0)).OrderBy(sc => sc.SchoolClass.ClassType).ToList();
        }
    }
}
