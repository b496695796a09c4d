/*
 * Reads student groups through NHibernate HQL: the groups a student belongs to, group sizes, the
 * groups of a class or lesson, the lessons of a group and a class's default group. Membership is
 * held in StudentInClassGroup rows that link a StudentInClass to a group, and date filters use the
 * period of that StudentInClass rather than of the group. Queries that fetch-join a group's
 * students remove the repeated rows with Distinct before returning.
 */
using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;
using System;
using System.Linq;

namespace DB.Dao
{
    public class StudentGroupDao : BaseDao<StudentGroup>, IStudentGroupDao
    {
        public IEnumerable<StudentGroup> GetForStudent(long studentId, DateTime now)
        {
            // A group counts when the student's class membership behind the group link is active
            // at now.
            return session.CreateQuery(@"select sig.Group from StudentInClassGroup sig 
                    where sig.StudentInClass.Student.Id=:id 
                    and :now between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate").SetParameter("id", studentId).SetParameter("now", now).List<StudentGroup>();
        }

        public IEnumerable<StudentInClassGroup> GetForStudent(long studentId)
        {
            // Returns every link of the student regardless of period, with Group loaded in the
            // same query.
            return session.CreateQuery(@"select sig from StudentInClassGroup sig join fetch sig.Group
                    where sig.StudentInClass.Student.Id=:id").SetParameter("id", studentId).List<StudentInClassGroup>();
        }

        public long GetStudentCount(long id, DateTime now)
        {
            // Counts the group's members whose class membership is active at now.
            return session.CreateQuery(@"select count(sig.Id) from StudentInClassGroup sig where sig.Group.Id=:id 
        and :now between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate").SetParameter("id", id).SetParameter("now", now).UniqueResult<long>();
        }

        public IList<StudentGroup> GetForClass(long schoolClassId)
        {
            // The left join keeps groups without students, and Distinct removes the repeats that
            // the fetch join makes for groups with several students.
            return session
                .CreateQuery("from StudentGroup sg \r\n                left join fetch sg.StudentInClasses \r\n                where sg.SchoolClass.Id = ?")
                .SetParameter(0, schoolClassId)
                .List<StudentGroup>().Distinct().ToList();
        }

        public IList<StudentGroup> GetForLesson(long lessonId)
        {
            // The fetch join repeats each group once per student, so Distinct reduces the list to
            // one instance per group.
            return session
                .CreateQuery(@"select lig.Group 
                    from LessonsInGroup lig 
                      left join fetch lig.Group.StudentInClasses 
                    where lig.Lesson.Id = ?")
                .SetParameter(0, lessonId)
                .List<StudentGroup>().Distinct().ToList();
        }

        public IList<Lesson> GetForStudentGroup(long studentGroupId)
        {
            return session
                .CreateQuery(@"select lig.Lesson from LessonsInGroup lig where lig.Group.Id=?")
                .SetParameter(0, studentGroupId)
                .List<Lesson>();
        }

        public IList<StudentGroup> GetForClassType(long studyPlanId, Contracts.DTO.Dictionaries.ClassType classType)
        {
            // Matches groups whose class belongs to the given study plan and has the given class
            // type.
            return session
                .CreateQuery(@"from StudentGroup sg where sg.SchoolClass.StudyPlan.Id=? and sg.SchoolClass.ClassType = ?")
                .SetParameter(0, studyPlanId).SetParameter(1, classType)
                .List<StudentGroup>();
        }

        public StudentGroup GetDefault(long schoolClassId)
        {
            // Returns null when the class has no default group; UniqueResult throws if it has more
            // than one.
            return session
                .CreateQuery(@"from StudentGroup sg where sg.SchoolClass.Id=? and sg.IsDefault=1")
                .SetParameter(0, schoolClassId)
                .UniqueResult<StudentGroup>();
        }
    }
}
