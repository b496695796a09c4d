/*
 * Answers queries about students' class placements. Each placement is a StudentInClass record with
 * a Period (BeginDate to EndDate), a SchoolClass, ClassType and StudyType, and the OrderIn and
 * OrderOut orders that open and close it. Each method runs at most one HQL query through the
 * inherited session and returns entities, a single record, a label or a count. Most queries keep
 * records current at a date using an inclusive between on the period, while the graduation queries
 * look at the closing order's type and date instead. Counts mostly have a list counterpart ordered
 * by family name, though the class-type pair ties students to the organisation differently.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Contracts.DTO.Dictionaries;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders.StudentOrders;
using NHibernate;

namespace DB.Dao
{
    public class StudentInClassDao : BaseDao<StudentInClass>, IStudentInClassDao
    {

        /// <summary>
        /// Returns every placement the student has had, open or closed, in no set order since the
        /// query has no order by.
        /// </summary>
        public IEnumerable<StudentInClass> GetAllForStudent(long studentId)
        {
            return session.CreateQuery(
                "from StudentInClass sic where sic.Student.Id = ?")
                .SetParameter(0, studentId).List<StudentInClass>();
        }

        /// <summary>
        /// A record is open while OrderOut is null. UniqueResult returns null when no record is
        /// open and throws when more than one is, so this relies on a student having at most one
        /// open placement.
        /// </summary>
        public StudentInClass GetOpen(long studentId)
        {
            return session.CreateQuery(
                "from StudentInClass sic where sic.Student.Id = ? and sic.OrderOut is null")
                .SetParameter(0, studentId).UniqueResult<StudentInClass>();
        }

        /// <summary>
        /// Between is inclusive at both ends, so a period whose EndDate equals dateTime still
        /// matches. Positional parameters 0, 1 and 2 must stay in the order their question marks
        /// appear, and two matching records make UniqueResult throw.
        /// </summary>
        public StudentInClass GetForStudent(long studentId, long schoolClassId, DateTime dateTime)
        {
            return session.CreateQuery(
                "from StudentInClass sic where sic.Student.Id = ? and sic.SchoolClass.Id = ? and ? between sic.Period.BeginDate and sic.Period.EndDate")
                .SetParameter(0, studentId).SetParameter(1, schoolClassId).SetParameter(2, dateTime).UniqueResult<StudentInClass>();
        }

        /// <summary>
        /// Same as the overload above but without the class filter, so a student placed in two
        /// classes on that date makes UniqueResult throw.
        /// </summary>
        public StudentInClass GetForStudent(long studentId, DateTime dateTime)
        {
            return session.CreateQuery(
                "from StudentInClass sic where sic.Student.Id = ? and ? between sic.Period.BeginDate and sic.Period.EndDate")
                .SetParameter(0, studentId).SetParameter(1, dateTime).UniqueResult<StudentInClass>();
        }

        /// <summary>
        /// Counts placements of the given class type that are current at now and whose student also
        /// has a StudentInOu record for ouId current at now. The theta join on sio.Student ties the
        /// two records together, so membership comes from StudentInOu here rather than from
        /// Student.OuId. HQL count yields a long, which is read as long and narrowed to int.
        /// </summary>
        public int GetCountStudentsByClassType(ClassType type, long ouId, DateTime now)
        {
            return (int)session.CreateQuery(
                @"select count(sic.Id) from StudentInClass sic, StudentInOu sio
                                where sic.ClassType = :type and
                                :now between sic.Period.BeginDate and sic.Period.EndDate 
                                and sio.Ou.Id =:ouId 
                                and sio.Student = sic.Student 
                                and :now between sio.Period.BeginDate and sio.Period.EndDate ")
                .SetParameter("type", type)
                .SetParameter("ouId", ouId)
                .SetParameter("now", now).UniqueResult<long>();
        }

        /// <summary>
        /// Takes the organisation from the student's own OuId rather than from StudentInOu, so
        /// students counted here need no current StudentInOu record.
        /// </summary>
        public int GetCountStudentsInOu(long ouId, DateTime now)
        {
            return (int)session.CreateQuery(
                @"select count(sic.Id) from StudentInClass sic
                                where
                                :now between sic.Period.BeginDate and sic.Period.EndDate 
                                and sic.Student.OuId =:ouId")
                .SetParameter("ouId", ouId)
                .SetParameter("now", now).UniqueResult<long>();
        }

        /// <summary>
        /// Uses the same filter as GetCountStudentsInOu plus an exact StudyType match, and
        /// GetStudentsListByStudyType returns the matching rows.
        /// </summary>
        public int GetCountStudentsByStudyType(long ouId, DateTime now, StudyType studyType)
        {
            return (int)session.CreateQuery(
                @"select count(sic.Id) from StudentInClass sic
                                where
                                :now between sic.Period.BeginDate and sic.Period.EndDate 
                                and sic.Student.OuId =:ouId
                                and sic.StudyType =:studyType")
                .SetParameter("ouId", ouId)
                .SetParameter("studyType", studyType)
                .SetParameter("now", now).UniqueResult<long>();
        }

        /// <summary>
        /// Counts students rather than placements: those whose OuId is ouId and IsKinder is false
        /// but who have no StudentInOu record for that organisation covering now. False is bound as
        /// a parameter instead of being written as a literal, and GetStudentsNoOuList returns the
        /// same set.
        /// </summary>
        public int GetCountStudentsNotInOu(long ouId, DateTime now)
        {
            return (int)session.CreateQuery(
                @"select count(s.Id) from Student s
                                where                                 
                                s.OuId =:ouId and s.IsKinder = :false 
                                and not exists 
                                (select sio.Student.Id from StudentInOu sio
                                where sio.Ou.Id = :ouId and sio.Student = s 
                                 and :now between sio.Period.BeginDate and sio.Period.EndDate )")
                .SetParameter("ouId", ouId)
                .SetParameter("now", now)
                .SetParameter("false", false)
                .UniqueResult<long>();
        }

        /// <summary>
        /// Counts placements closed by one of the three basic-school leaving order types, issued by
        /// the organisation on or before now. No period check applies, so every such past closure
        /// counts. The implicit inner join through sic.OrderOut.OrderInfo drops placements that
        /// have no OrderOut.
        /// </summary>
        public int GetCountStudentsGraduate9(long ouId, DateTime now)
        {
            return (int)session.CreateQuery(
                @"select count(sic.Id) from StudentInClass sic
                                where sic.OrderOut.OrderInfo.Ou.Id = :ouId 
                                and  sic.OrderOut.OrderInfo.OrderDate <= :now
                                and (sic.OrderOut.OrderInfo.OrderType = :basicSchoolOut or
                                     sic.OrderOut.OrderInfo.OrderType  = :basicSchoolExternOutOrder or
                                     sic.OrderOut.OrderInfo.OrderType  = :spravkaBasicSchoolOutOrder)")
               .SetParameter("ouId", ouId)
               .SetParameter("now", now)
               .SetParameter("basicSchoolOut", OrderType.BasicShoolOutOrder)
               .SetParameter("basicSchoolExternOutOrder", OrderType.BasicSchoolExternOutOrder)
               .SetParameter("spravkaBasicSchoolOutOrder", OrderType.SpravkaBasicSchoolOutOrder)

               .UniqueResult<long>();
        }

        /// <summary>
        /// Same as GetCountStudentsGraduate9 but with the three full-school leaving order types;
        /// GetStudentsListGraduate11 lists the counted rows.
        /// </summary>
        public int GetCountStudentsGraduate11(long ouId, DateTime now)
        {
            return (int)session.CreateQuery(
                @"select count(sic.Id) from StudentInClass sic
                                where sic.OrderOut.OrderInfo.OrderDate <= :now and                                
                                sic.OrderOut.OrderInfo.Ou.Id = :ouId and 
                                (sic.OrderOut.OrderInfo.OrderType  = :fullSchoolExternOutOrder or
                                sic.OrderOut.OrderInfo.OrderType  = :fullSchoolOutOrder or
                                sic.OrderOut.OrderInfo.OrderType  = :spravkaFullSchoolOutOrder)")
                .SetParameter("ouId", ouId)
               .SetParameter("now", now)
               .SetParameter("fullSchoolExternOutOrder", OrderType.FullSchoolExternOutOrder)
               .SetParameter("fullSchoolOutOrder", OrderType.FullSchoolOutOrder)
               .SetParameter("spravkaFullSchoolOutOrder", OrderType.SpravkaFullSchoolOutOrder)
               .UniqueResult<long>();
        }

        /// <summary>
        /// Counts placements in one school class that are current at now, using inclusive period
        /// bounds.
        /// </summary>
        public int GetCountStudentsInClass(long schoolClassId, DateTime now)
        {
            return (int)session.CreateQuery(
                @"select count(sic.Id) from StudentInClass sic where
                                :now between sic.Period.BeginDate and sic.Period.EndDate and                                
                                sic.SchoolClass.Id = :id")
                .SetParameter("id", schoolClassId)
                .SetParameter("now", now).UniqueResult<long>();
        }

        /// <summary>
        /// Returns placements current at date whose class type is in classTypes and whose student
        /// has a StudentInOu record current at date in any organisation of ouList.
        /// </summary>
        public IList<StudentInClass> GetStudentsInClass(IList<ClassType> classTypes, DateTime date, IList<long> ouList)
        {
            // With either list empty no row could match, so an empty list comes back without a
            // query; a null list throws here on Count.
            if (ouList.Count == 0 || classTypes.Count == 0)
            {
                return new List<StudentInClass>();
            }
            // The ToArray results go to SetParameterList, which expands each of them into the
            // values of its IN clause.
            return session.CreateQuery(@"select sic from StudentInClass sic,StudentInOu sio where
                                :now between sic.Period.BeginDate and sic.Period.EndDate and                                
                                sic.ClassType in (:types)
                                and sio.Student.Id = sic.Student.Id and 
                                :now between sio.Period.BeginDate and sio.Period.EndDate 
                                and sio.Ou.Id in (:ouList)")
              .SetParameterList("types", classTypes.ToArray())
              .SetParameterList("ouList", ouList.ToArray())
              .SetParameter("now", date).List<StudentInClass>();
        }

        /// <summary>
        /// Matches the id of the closing order's OrderInfo, whereas GetClosedBy matches the
        /// OrderOut id itself, so callers must pass the matching kind of id.
        /// </summary>
        public IList<StudentInClass> GetByOutOrder(long orderId)
        {
            return session.CreateQuery("from StudentInClass sic where sic.OrderOut.OrderInfo.Id=:orderId")
                .SetInt64("orderId", orderId).List<StudentInClass>();
        }

        /// <summary>
        /// True when any listed student has a placement beginning on or after date, open or closed;
        /// a placement beginning exactly at date also counts.
        /// </summary>
        public bool HasOpenAfter(IList<long> studentIdList, DateTime date)
        {
            return session.CreateQuery(
                "select count(*) from StudentInClass sic where sic.Period.BeginDate >= :date and sic.Student.Id in (:students)")
                .SetParameter("date", date)
                .SetParameterList("students", studentIdList.ToArray())
                .UniqueResult<long>() > 0;
        }
        /// <summary>
        /// Lists the rows GetCountStudentsInOu counts, ordered by the student's family name.
        /// </summary>
        public IList<StudentInClass> GetStudentsInOuList(long ouId, DateTime now)
        {
            return session.CreateQuery(
                @"from StudentInClass sic
                                where
                                :now between sic.Period.BeginDate and sic.Period.EndDate 
                                and sic.Student.OuId =:ouId order by sic.Student.Person.Fio.Family")
                .SetParameter("ouId", ouId)
                .SetParameter("now", now).List<StudentInClass>();
        }
        /// <summary>
        /// Returns the students GetCountStudentsNotInOu counts, with the same IsKinder and
        /// StudentInOu conditions, ordered by family name.
        /// </summary>
        public IList<Student> GetStudentsNoOuList(long ouId, DateTime now)
        {
            return session.CreateQuery(
                @"from Student s
                                where                                 
                                s.OuId =:ouId and s.IsKinder = :false
                                and not exists 
                                (select sio.Student.Id from StudentInOu sio
                                      where sio.Ou.Id = :ouId and sio.Student = s 
                                      and :now between sio.Period.BeginDate and sio.Period.EndDate )
                                order by s.Person.Fio.Family")
                .SetParameter("ouId", ouId)
                .SetParameter("now", now)
                .SetParameter("false", false)
                .List<Student>();
        }

        /// <summary>
        /// Returns the rows GetCountStudentsByStudyType counts, ordered by family name.
        /// </summary>
        public IList<StudentInClass> GetStudentsListByStudyType(long ouId, DateTime now, StudyType studyType)
        {
            return session.CreateQuery(
                @"select sic from StudentInClass sic
                                where
                                :now between sic.Period.BeginDate and sic.Period.EndDate 
                                and sic.Student.OuId =:ouId
                                and sic.StudyType =:studyType
                                order by sic.Student.Person.Fio.Family")
                .SetParameter("ouId", ouId)
                .SetParameter("studyType", studyType)
                .SetParameter("now", now)
                .List<StudentInClass>();
        }

        /// <summary>
        /// Returns the rows GetCountStudentsGraduate11 counts, ordered by family name, again with
        /// no period check.
        /// </summary>
        public IList<StudentInClass> GetStudentsListGraduate11(long ouId, DateTime now)
        {
            return session.CreateQuery(
                @"select sic from StudentInClass sic
                                where  sic.OrderOut.OrderInfo.OrderDate <= :now and                                                               
                                sic.OrderOut.OrderInfo.Ou.Id = :ouId and 
                                (sic.OrderOut.OrderInfo.OrderType  = :fullSchoolExternOutOrder or
                                sic.OrderOut.OrderInfo.OrderType  = :fullSchoolOutOrder or
                                sic.OrderOut.OrderInfo.OrderType  = :spravkaFullSchoolOutOrder)
                                order by sic.Student.Person.Fio.Family")
                .SetParameter("ouId", ouId)
               .SetParameter("now", now)
               .SetParameter("fullSchoolExternOutOrder", OrderType.FullSchoolExternOutOrder)
               .SetParameter("fullSchoolOutOrder", OrderType.FullSchoolOutOrder)
               .SetParameter("spravkaFullSchoolOutOrder", OrderType.SpravkaFullSchoolOutOrder)
               .List<StudentInClass>();
        }

        /// <summary>
        /// Returns the rows GetCountStudentsGraduate9 counts, ordered by family name.
        /// </summary>
        public IList<StudentInClass> GetStudentsListGraduate9(long ouId, DateTime now)
        {
            return session.CreateQuery(
                @"select sic from StudentInClass sic
                                where sic.OrderOut.OrderInfo.OrderDate <= :now and 
                                sic.OrderOut.OrderInfo.Ou.Id = :ouId and 
                                (sic.OrderOut.OrderInfo.OrderType = :basicSchoolOut or
                                sic.OrderOut.OrderInfo.OrderType = :basicSchoolExternOutOrder or
                                sic.OrderOut.OrderInfo.OrderType = :spravkaBasicSchoolOutOrder)
                                order by sic.Student.Person.Fio.Family")
                .SetParameter("ouId", ouId)
               .SetParameter("now", now)
               .SetParameter("basicSchoolOut", OrderType.BasicShoolOutOrder)
               .SetParameter("basicSchoolExternOutOrder", OrderType.BasicSchoolExternOutOrder)
               .SetParameter("spravkaBasicSchoolOutOrder", OrderType.SpravkaBasicSchoolOutOrder)
               .List<StudentInClass>();
        }

        /// <summary>
        /// Unlike GetCountStudentsByClassType, this ties students to the organisation through
        /// Student.OuId rather than StudentInOu, so its row count need not equal that count.
        /// </summary>
        public IList<StudentInClass> GetStudentsListByClassType(ClassType classType, long ouId, DateTime now)
        {
            return session.CreateQuery(
                @"select sic from StudentInClass sic
                                where sic.ClassType = :type and
                                :now between sic.Period.BeginDate and sic.Period.EndDate 
                                and sic.Student.OuId =:ouId
                                order by sic.Student.Person.Fio.Family")
                .SetParameter("type", classType)
                .SetParameter("ouId", ouId)
                .SetParameter("now", now).List<StudentInClass>();
        }
        /// <summary>
        /// Uses only the Id of each item, so any IHasId works. It returns placements current at now
        /// for those ids, and a student can contribute several rows.
        /// </summary>
        public IList<StudentInClass> GetForStudents(IEnumerable<Contracts.DTO.IHasId> students, DateTime now)
        {
            return session.CreateQuery(
                @"select sic from StudentInClass sic
                                where :now between sic.Period.BeginDate and sic.Period.EndDate 
                                and sic.Student.Id in (:studentIds)")

                .SetParameterList("studentIds", students.ConvertAll(s => s.Id).ToArray())
                .SetParameter("now", now).List<StudentInClass>();
        }

        /// <summary>
        /// Loads all of the student's placements with the latest EndDate first and keeps the first
        /// one; returns null when the student has none.
        /// </summary>
        public StudentInClass GetStudentForLastDate(long studentId)
        {
            var list = session.CreateQuery(
                "from StudentInClass sic where sic.Student.Id = ? order by sic.Period.EndDate desc")
                .SetParameter(0, studentId).List<StudentInClass>();

            return list.Count == 0 ? null : list[0];
        }

        /// <summary>
        /// Finds the placement that the given order opened for this student by matching OrderIn.Id,
        /// not its OrderInfo id; two matches make UniqueResult throw.
        /// </summary>
        public StudentInClass GetForStudentAndOrderIn(long studentId, long orderId)
        {
            return session.CreateQuery(
                "from StudentInClass sic where sic.Student.Id = ? and sic.OrderIn.Id = ?")
                .SetParameter(0, studentId).SetParameter(1, orderId).UniqueResult<StudentInClass>();
        }

        /// <summary>
        /// Closing counterpart of the method above, matching OrderOut.Id.
        /// </summary>
        public StudentInClass GetForStudentAndOrderOut(long studentId, long orderId)
        {
            return session.CreateQuery(
                "from StudentInClass sic where sic.Student.Id = ? and sic.OrderOut.Id = ?")
                .SetParameter(0, studentId).SetParameter(1, orderId).UniqueResult<StudentInClass>();
        }

        /// <summary>
        /// Returns all placements opened by one order, for any number of students.
        /// </summary>
        public IList<StudentInClass> GetOpenedBy(long orderId)
        {
            return session.CreateQuery(
                "from StudentInClass sic where sic.OrderIn.Id=:orderId")
                .SetParameter("orderId", orderId).List<StudentInClass>();
        }

        public IList<StudentInClass> GetClosedBy(long orderId)
        {
            return session.CreateQuery(
                "from StudentInClass sic where sic.OrderOut.Id=:orderId")
                .SetParameter("orderId", orderId).List<StudentInClass>();
        }

        /// <summary>
        /// Builds a label from the class type and letter of the class the student is in at date; an
        /// empty string means no placement covers that date.
        /// </summary>
        public string GetSchoolClassName(long studentId, DateTime date)
        {
            var obj = session
                .CreateQuery(
                    "select sic.SchoolClass.ClassType, sic.SchoolClass.Letter from StudentInClass sic where sic.Student.Id = ? and ? between sic.Period.BeginDate and sic.Period.EndDate")
                .SetParameter(0, studentId).SetParameter(1, date).UniqueResult<object[]>();

            // obj[0] is unboxed to byte so the number is printed: a class type of 7 and letter B
            // give "7 B".
            return obj != null ? string.Format("{0} {1}", (byte)obj[0], obj[1]) : string.Empty;
        }
    }
}
