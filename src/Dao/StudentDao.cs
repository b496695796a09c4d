/*
 * Reads and writes student data through NHibernate HQL: enrolment in an Ou (StudentInOu), class
 * and lesson membership, kindergarten groups and generated codes. Most lookups take a date and
 * keep only rows whose period contains it. The personal number is stored on the enrolment row for
 * a date, and the student's TmpPersonalNumber is the fallback that both GetLkNumber and
 * SetLkNumber use. OrderDao and DictionaryService are set from outside and are needed by
 * GetStudentsForAlphabetBook, which reads order types through the lazily cached OrderTypes
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;
using Contracts.Services;
using System.Text;
using Contracts.DTO;
using Contracts.DTO.Kinder;
using DB.Dao.Objects;
using Contracts.DTO.Dictionaries;
using NHibernate;
using NHibernate.Criterion;

namespace DB.Dao
{
    public class StudentDao : BaseDao<Student>, IStudentDao
    {
        private EnumDict<OrderType, OrderTypeEx> orderTypes;
        public IDictionaryService DictionaryService { private get; set; }
        public IOrderDao OrderDao { private get; set; }

        public string GetLkNumber(long studentId, DateTime date, long ouId)
        {
            string lkNumber = session.CreateQuery(@"select sio.PersonalNumber from StudentInOu sio
              where sio.Student.Id = ? and sio.Ou.Id = ? 
                    and ? between sio.Period.BeginDate and sio.Period.EndDate")
                    .SetParameter(0, studentId)
                    .SetParameter(1, ouId)
                    .SetParameter(2, date)
                    .UniqueResult<string>();
            // The fallback applies both when no enrolment covers the date and when the enrolment's
            // number is null. UniqueResult throws if several enrolments in the same Ou overlap the
            // date.
            return lkNumber ?? Get(studentId).TmpPersonalNumber;
        }

        public void SetLkNumber(string lkNumber, long studentId, DateTime date, long ouId)
        {
            StudentInOu studentInOu = session.CreateQuery(@"from StudentInOu sio
                    where sio.Student.Id = ? and sio.Ou.Id = ? 
                    and ? between sio.Period.BeginDate and sio.Period.EndDate")
                    .SetParameter(0, studentId)
                    .SetParameter(1, ouId)
                    .SetParameter(2, date)
                    .UniqueResult<StudentInOu>();
            // The write goes to the same place GetLkNumber reads from, so a later read for the
            // same student, Ou and date returns lkNumber. Flush pushes the change to the database
            // at once.
            if (studentInOu != null)
            {
                studentInOu.PersonalNumber = lkNumber;
                session.Update(studentInOu);
                session.Flush();

            }
            else
            {
                Student student = Get(studentId);
                student.TmpPersonalNumber = lkNumber;
                session.Update(student);
                session.Flush();
            }
        }


        public IList<Student> GetByClass(long schoolClassId, DateTime date)
        {
            // Only class memberships active at date count, and the result is sorted by family,
            // name, then surname.
            return session.CreateQuery(@"select sic.Student from StudentInClass sic 
              where sic.SchoolClass.Id = ? and ? between sic.Period.BeginDate and sic.Period.EndDate 
              order by sic.Student.Person.Fio.Family, sic.Student.Person.Fio.Name, sic.Student.Person.Fio.Surname")
                  .SetParameter(0, schoolClassId)
                  .SetParameter(1, date)
                  .List<Student>();
        }

        public IList<StudentInClass> GetAllByClass(long schoolClassId)
        {
            // Returns every membership of the class whatever its period, so past and future
            // members are included.
            return session.CreateQuery(@"select sic from StudentInClass sic 
              where sic.SchoolClass.Id = ?  
              order by sic.Student.Person.Fio.Family, sic.Student.Person.Fio.Name, sic.Student.Person.Fio.Surname")
                  .SetParameter(0, schoolClassId)
                  .List<StudentInClass>();
        }

        public long GetNewStudentsCount()
        {
            // Counts students that no StudentToOrder row references, that is, students not yet
            // attached to any order.
            return session.CreateQuery(@"select count(s.Id) from Student s where not exists (select sto.Id from StudentToOrder sto where sto.Student = s)")
                  .UniqueResult<long>();
        }

        public bool IsExist(string family, string name, string surname, string documentNumber, DateTime? birthdate, DateTime now)
        {
            // The right join keeps students that have no enrolment; such rows come back as a null
            // StudentInOu. Names are compared lowercased, and a student matches on birth date or
            // on any document number.
            var students = session.CreateQuery(@"select sio from StudentInOu sio right join sio.Student s left join s.Documents doc
                          where
                          lower(s.Person.Fio.Family)= :family and lower(s.Person.Fio.Name) = :name and
                          lower(s.Person.Fio.Surname) = :surname and (s.Person.BirthDate = :birthdate or lower(doc.Number) = :documentNumber)")
                          .SetParameter("family", family.ToLower())
                          .SetParameter("name", name.ToLower())
                          .SetParameter("surname", surname.ToLower())
                          .SetParameter("birthdate", birthdate)
                          .SetParameter("documentNumber", documentNumber == null ? null : documentNumber.ToLower())
                          .List<StudentInOu>();
            // A match counts only if its enrolment period contains now, so a student found only
            // through the right join with no enrolment never makes this true.
            return students.Any(sio => sio!=null && sio.Period.Contains(now));
        }

        public IList<Student> GetByClassAndLesson(long schoolClassId, long lessonId, DateTime now)
        {
            // Chains lesson to group, group to membership, and membership to class, then keeps
            // members of that class whose class membership is active at now.
            return session.CreateQuery(@"select sicg.StudentInClass.Student from LessonsInGroup lig, StudentGroup sg, StudentInClassGroup sicg, StudentInClass sic 
                where lig.Group = sg and sicg.Group = sg and sicg.StudentInClass = sic and sic.SchoolClass.Id = ? 
                and lig.Lesson.Id = ? and (? between sicg.StudentInClass.Period.BeginDate and sicg.StudentInClass.Period.EndDate)
                order by sicg.StudentInClass.Student.Person.Fio.Family, sicg.StudentInClass.Student.Person.Fio.Name, sicg.StudentInClass.Student.Person.Fio.Surname")
                  .SetParameter(0, schoolClassId)
                  .SetParameter(1, lessonId)
                  .SetParameter(2, now)
                  .List<Student>();
        }

        public IList<DtoAlphabetBook> GetStudentsForAlphabetBook(char letter, long OuId, DateTime date)
        {
            // The first letter is turned into a prefix pattern, for example 'a' gives "A%".
            var param = string.Format("{0}%", letter).ToUpper();
            // Keeps enrolments in the Ou that are active at date, or that ended within a study
            // year containing date. Each class row must either have no OrderOut or end on the same
            // day as the enrolment.
            IList<AlphabetBookHelper> result = session.CreateQuery(@"select new AlphabetBookHelper(sic,sto) 
                  from StudentInOu sto, StudentInClass sic, StudyYear studyYear
                 where sto.Ou.Id = :ouId and
                 sic.Student = sto.Student and                  
                 sto.Student.Person.Fio.Family like :letter and
                 :currentdate  between studyYear.Period.BeginDate and studyYear.Period.EndDate and 
                 (:currentdate between sto.Period.BeginDate and sto.Period.EndDate or
                  sto.Period.EndDate between studyYear.Period.BeginDate and studyYear.Period.EndDate) and
                 (sic.OrderOut is null or sic.Period.EndDate = sto.Period.EndDate)")
                  .SetParameter("ouId", OuId)
                  .SetParameter("currentdate", date)
                  .SetParameter("letter", param)
                  .List<AlphabetBookHelper>();
            // Each pair is turned into a DTO using OrderDao and the cached order types, so both
            // must be available here.
            return result.Select(helper => helper.ToDtoAlphabetBook(OrderDao, OrderTypes)).ToList();
        }

        public EnumDict<OrderType, OrderTypeEx> OrderTypes
        {
            get
            {
                // Loads the dictionary on first access only and reuses it for the life of this
                // DAO; DictionaryService must be set by then.
                if (orderTypes == null)
                {
                    orderTypes = DictionaryService.GetEnum<OrderType, OrderTypeEx>();
                }
                return orderTypes;
            }
        }

        public IList<Student> FindStudents(string family, string name, string patronymic, DateTime? date)
        {
            // Each filter is appended with a leading " and "; afterwards the first " and " is
            // swapped for " where ". With only family and name given, "... Student student and
            // upper(...) like :family and upper(...) like :name" becomes "... Student student
            // where upper(...) like :family and ...".
            var byIoQuery = new StringBuilder("select distinct student from Student student");
            if (family != null)
            {
                byIoQuery.Append(" and upper(student.Person.Fio.Family) like :family");
            }
            if (name != null)
            {
                byIoQuery.Append(" and upper(student.Person.Fio.Name) like :name");
            }
            if (patronymic != null)
            {
                byIoQuery.Append(" and upper(student.Person.Fio.Surname) like :patronymic");
            }
            if (date != null)
            {
                byIoQuery.Append(" and year(student.Person.BirthDate) = :yr ");
                byIoQuery.Append(" and month(student.Person.BirthDate) = :mn ");
                byIoQuery.Append(" and day(student.Person.BirthDate) = :day ");   
            }
            var query = byIoQuery.ToString();
            // With every argument null there is no " and ", so the query has no where clause and
            // returns all students.
            if (query.Contains(" and "))
            {
                var firstPos = query.IndexOf(" and ");
                // The 5 skipped characters are the length of " and ", so the rest continues
                // directly after " where ".
                query = query.Substring(0, firstPos) + " where " + query.Substring(firstPos + 5);
            }
            IQuery q = session.CreateQuery(query);
            if (family != null)
            {
                // Parameters are bound under the same conditions as the clauses above, so every
                // placeholder in the query gets a value. Values are uppercased prefixes, so "iv"
                // matches any family starting with "IV".
                q = q.SetParameter("family", family.ToUpper() + "%");
            }
            if (name != null)
            {
                q = q.SetParameter("name", name.ToUpper() + "%");
            }
            if (patronymic != null)
            {
                q = q.SetParameter("patronymic", patronymic.ToUpper() + "%");
            }
            // The birth date is matched on year, month and day separately, which ignores any time
            // part.
            if (date != null)
            {
                q = q.SetParameter("yr", date.Value.Year);
                q = q.SetParameter("mn", date.Value.Month);
                q = q.SetParameter("day", date.Value.Day);
            }
            return q.List<Student>();
        }

        public IList<DtoKinderGroup> GetKinderGroupList()
        {
            // Counts distinct kindergarten students per KinderGroup; each row holds the group name
            // at index 0 and the count at index 1.
            return session.CreateQuery(@"select s.KinderGroup, count(distinct s.Id) from Student s
                  where s.IsKinder = :true group by s.KinderGroup").SetParameter("true", true).List<object[]>()
                .Select(t => new DtoKinderGroup { NameGroup = (string)t[0], KinderCount = (long)t[1] }).ToList();
        }

        public IList<DtoNewKinder> GetKinderListByGroup(string nameGroup)
        {
            return session.CreateQuery(@"from Student s where s.KinderGroup= :nameGroup").SetParameter("nameGroup", nameGroup)
                .List<Student>()
                .Select(t => new DtoNewKinder
                {
                    Family = t.Person.Fio.Family,
                    Name = t.Person.Fio.Name,
                    Surname = t.Person.Fio.Surname,
                    Birthdate = t.Person.BirthDate,
                    Group = t.KinderGroup,
                    Id = t.Id
                }).ToList();
        }


        public long GetLastKiasuoCodeNumber(string ouCode)
        {
            // Each "_" in LIKE matches exactly one character, so only codes of eight characters,
            // "/", then ouCode are considered.
            var result = session.CreateQuery("select max(s.KiasuoCode) from Student s where s.KiasuoCode like :pattern")
                .SetParameter("pattern", string.Format("________/{0}", ouCode)).UniqueResult<String>();
            if (!String.IsNullOrEmpty(result))
            {
                // Because all matched codes have eight characters before the slash, the string max
                // also has the highest numeric value when those characters are digits. From
                // "00000012/X" and "00000007/X" the max is "00000012/X", which gives 12. Null or
                // empty, meaning no codes, gives 0.
                return long.Parse(result.Substring(0, 8));
            }
            return 0;
        }

        public void UpdateEgeUid(long studentId, string newUid)
        {
            // A bulk HQL update goes straight to the database, so a Student already loaded in this
            // session keeps its old EgeUid in memory.
            session.CreateQuery("update Student s set s.EgeUid = :uid where s.Id = :id").
                SetInt64("id", studentId).SetString("uid", newUid).ExecuteUpdate();
        }

        public IList<Student> GetAllForDate(DateTime dateTime)
        {
            // Returns one Student per enrolment active at dateTime, so a student with two active
            // enrolments appears twice.
            return session.CreateQuery("select sio.Student from StudentInOu sio where ? between sio.Period.BeginDate and sio.Period.EndDate").SetParameter(0, dateTime).List<Student>();
        }
    }
}
