/*
 * Matches outside student data against school records. FindLessons maps each student id to the
 * lessons of the groups that student belongs to on a date. Both FindStudent overloads build an HQL
 * query for the StudentInClass ids that are valid on a date, adding each optional clause only when
 * its filter is set, and pass that query to Get. Get then loads the student id, name, class type
 * and class letter for those ids and removes duplicate results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.ProverimCom;
using DB.Dao.Interfaces;
using NHibernate;
using NHibernate.Transform;

namespace DB.Dao
{
  public class IntegrationDao : BaseDao, IIntegrationDao
  {
    public Dictionary<long, List<LessonVariant>> FindLessons(IList<long> studentIds, DateTime date)
    {
      // Rows are grouped by student id, so a student who has no group lesson on the date is
      // missing from the dictionary rather than mapped to an empty list.
      return session.CreateQuery(@"select sig.StudentInClass.Student.Id, lig.Lesson.Id, lig.Lesson.Subject.Text, lte, lig.Group.Text
from StudentInClassGroup sig, LessonsInGroup lig, LessonTypeEx lte
where sig.StudentInClass.Student.Id in (:studentIds) and lig.Group=sig.Group 
and :now between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate
and lig.Lesson.LessonType=lte.Key")
        .SetParameterList("studentIds", studentIds.ToArray())
        .SetParameter("now", date)
        .List<object[]>().GroupBy(t => t[0]).ToDictionary(
          t => Convert.ToInt64(t.Key),
          t => t.Select(s => new LessonVariant
                               {
                                 Id = Convert.ToInt64(s[1]),
                                 Subject = Convert.ToString(s[2]),
                                 LessonType = (LessonTypeEx)s[3],
                                 Group = Convert.ToString(s[4])
                               }).ToList());
    }

    public IList<StudentVariant> FindStudent(ConflictingStudent student, System.DateTime date)
    {
      // Each name part is trimmed, uppercased and given a trailing %, so " ivan " becomes "IVAN%"
      // and is matched as a case-insensitive prefix of the uppercased stored value.
      string query = string.Format(@"
select distinct sic.Id
from StudentInClass sic
where upper(sic.Student.Person.Fio.Family) like :family
and upper(sic.Student.Person.Fio.Name) like :name
and upper(sic.Student.Person.Fio.Surname) like :surname
and :date between sic.Period.BeginDate and sic.Period.EndDate
{0}",
        student.Student.ClassType.HasValue ? " and sic.ClassType=:classType " : string.Empty);
      var q = session.CreateQuery(query).SetParameter("date", date)
        .SetParameter("family", student.Student.Fio.Family.Trim().ToUpper() + "%")
        .SetParameter("name", student.Student.Fio.Name.Trim().ToUpper() + "%")
        .SetParameter("surname", student.Student.Fio.Surname.Trim().ToUpper() + "%");
      // This test must mirror the one that adds the clause, because setting a parameter that the
      // query text does not contain is rejected.
      if (student.Student.ClassType.HasValue)
      {
        q.SetParameter("classType", student.Student.ClassType.Value);
      }
      return Get(q);
    }

    public IList<StudentVariant> FindStudent(ClassType? classType, DateTime date, IList<long> excludeStudents)
    {
      // The class type and exclusion clauses are included only when they apply, so an empty
      // exclusion list is never bound to "not in".
      string query = string.Format(@"
select distinct sic.Id
from StudentInClass sic
where :date between sic.Period.BeginDate and sic.Period.EndDate
{0}
{1}", classType.HasValue ? " and sic.ClassType=:classType " : string.Empty,
        excludeStudents.Count > 0 ? " and sic.Student.Id not in (:exclude) " : string.Empty);
      var q = session.CreateQuery(query).SetParameter("date", date);
      if (classType.HasValue)
      {
        q.SetParameter("classType", classType.Value);
      }
      if (excludeStudents.Count > 0)
      {
        q.SetParameterList("exclude", excludeStudents.ToArray());
      }
      return Get(q);
    }

    private IList<StudentVariant> Get(IQuery sicIdsQuery)
    {
      var idss = sicIdsQuery.List<long>();
      // With no matching ids the method returns an empty list and skips the second query, so an
      // empty list is never bound to "in".
      if (idss.Count == 0)
      {
        return new List<StudentVariant>();
      }

      // A null or blank letter becomes empty and any other letter is trimmed and uppercased, so "
      // b" becomes "B"; Distinct then uses StudentVariant's own equality to drop repeated results.
      return session.CreateQuery(@"
select st.Id, st.Person.Fio, sic.ClassType, cl.Letter
from StudentInClass sic join sic.Student st join sic.SchoolClass cl
where sic.Id in (:sicIds)").SetParameterList("sicIds", idss.ToArray())
        .List<object[]>()
        .Select(t => new StudentVariant
                     {
                       Id = Convert.ToInt64(t[0]),
                       Fio = (Fio)t[1],
                       ClassType = (ClassType?)t[2],
                       SchoolClassLetter = string.IsNullOrEmpty(Convert.ToString(t[3])) ? string.Empty : Convert.ToString(t[3]).Trim().ToUpper()
                     })
        .Distinct().ToList();
    }
  }
}
