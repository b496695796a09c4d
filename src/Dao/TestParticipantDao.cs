/*
 * Reads and writes TestParticipant rows, each linking a student-in-class enrollment, a test and a
 * subject, through the session inherited from BaseDao. The read paths first project rows into
 * DtoTestParticipantHelper or DtoTestParticipantMarkHelper. ToDto then runs more queries per row,
 * loading the school class or a student document, and builds the contract DTO. The add methods
 * fetch entities through the setter-injected TestDao, StudentInClassDao and EgeSubjectDao, which
 * must be set first. The remove methods load the matching rows and delete them one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Test;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class TestParticipantDao : BaseDao<TestParticipant>, ITestParticipantDao
    {
        /// <summary>
        /// These three DAOs are only readable inside the class. They are used only by AddToTest and
        /// AddToTestSubject.
        /// </summary>
        public ITestDao TestDao { private get; set; }

        public IStudentInClassDao StudentInClassDao { private get; set; }

        public IEgeSubjectDao EgeSubjectDao { private get; set; }

        public IList<DtoTestParticipant> GetTestParticipants(long testId, long subjectId)
        {
            // The cost grows with the participant count: one id query, then one projection query
            // per id, and one SchoolClass load for each id that has a class. For 30 participants
            // that is 1 + 30 + up to 30 queries.
            var studentInClassIds = GetTestParticipantsStudentInClassIds(testId, subjectId);

            return studentInClassIds.Select(id => ToDto(GetDtoTestParticipantHelper(id))).ToList();
        }

        private DtoTestParticipantHelper GetDtoTestParticipantHelper(long studentInClassId)
        {
            // UniqueResult gives null when no StudentInClass has this id and throws when more than
            // one row matches. Here the ids come from existing TestParticipant rows.
            var helper = session.CreateQuery(
                    @"select new DtoTestParticipantHelper(sic.Id, sic.Student.Person.Fio, sic.StudyType, sic.ClassType, sic.SchoolClass.Id)
from StudentInClass sic where sic.Id=:sicId")
                .SetParameter("sicId", studentInClassId)
                .UniqueResult<DtoTestParticipantHelper>();

            return helper;
        }

        private DtoTestParticipant ToDto(DtoTestParticipantHelper helper)
        {
            // This must come before GetClassText, because the projection fills only SchoolClassId,
            // not SchoolClass.
            helper.LoadSchoolClass(session);

            return new DtoTestParticipant
                           {
                               StudentInClassId = helper.StudentInClassId,
                               Fio = helper.Fio,
                               Class = helper.SchoolClass.GetClassText(helper.StudyType, helper.ClassType)
                           };

        }

        public IList<DtoTestParticipantMark> GetTestMarks(long testId, long subjectId)
        {
            // Unlike the participant path, this projection selects the SchoolClass entity itself,
            // so no separate class load is needed. The student id is selected for the document
            // lookup in ToDto.
            const string query = @"select new DtoTestParticipantMarkHelper(tp.Id, tp.StudentInClass.Student.Id, tp.StudentInClass.Student.Person.Fio, tp.StudentInClass.StudyType, tp.StudentInClass.ClassType, tp.StudentInClass.SchoolClass, tp.Mark5, tp.Mark100, tp.Version)
from TestParticipant tp 
where tp.Test.Id=:testId and tp.Subject.Id=:subjectId";

            var helpers =
                session.CreateQuery(query)
               .SetParameter("testId", testId)
               .SetParameter("subjectId", subjectId).List<DtoTestParticipantMarkHelper>();

            return helpers.Select(t => ToDto(t)).ToList();
        }

        public TestParticipant GetTestParticipant(long testId, long subjectId, long studentInClassId)
        {
            // Matches the test, subject and enrollment triple. UniqueResult returns null when no
            // row matches and throws if several do.
            const string query = "from TestParticipant tp where tp.Test.Id=:testId and tp.Subject.Id=:subjectId and tp.StudentInClass.Id=:sicId";
            var result =
                session.CreateQuery(query)
               .SetParameter("testId", testId)
               .SetParameter("subjectId", subjectId)
               .SetParameter("sicId", studentInClassId)
               .UniqueResult<TestParticipant>();

            return result;
        }

        public TestParticipant GetTestParticipant(long testId, long subjectId, string docSeria, string docNumber)
        {
            // Pairs each participant with every document of its student through "in
            // elements(...)", so both seria and number must match one document. If two
            // participants of the same test and subject share such a document, UniqueResult
            // throws.
            var baseQuery =
                @"select tp from TestParticipant tp, StudentDocument sd
where tp.Test.Id=:testId and tp.Subject.Id=:subjectId and sd.Seria=:docSeria and sd.Number=:docNumber and sd in 
elements(tp.StudentInClass.Student.Documents)";
            

            var result =
                session.CreateQuery(baseQuery)
                .SetParameter("testId", testId)
                .SetParameter("subjectId", subjectId)
                .SetParameter("docSeria", docSeria)
                .SetParameter("docNumber", docNumber)
                .UniqueResult<TestParticipant>();

            return result;
        }

        private DtoTestParticipantMark ToDto(DtoTestParticipantMarkHelper helper)
        {
            // Prefers the RF passport and queries the birth certificate only when no passport is
            // found. So despite its name, passportRF may hold the birth certificate. When neither
            // exists, both DocumentNumber and DocumentSeria become empty strings.
            var passportRF = GetStudentDocument(helper.StudentId, DocumentType.RFPassport)
                ?? GetStudentDocument(helper.StudentId, DocumentType.RFCertificateOfBirth);

            return new DtoTestParticipantMark
                       {
                           Id = helper.Id, DocumentNumber = passportRF != null ? passportRF.Number : string.Empty,
                           DocumentSeria = passportRF != null ? passportRF.Seria : string.Empty,
                           Fio = helper.Fio, Mark5 = helper.Mark5, Mark100 = helper.Mark100, Version = helper.Version,
                           Class = helper.SchoolClass.GetClassText(helper.StudyType, helper.ClassType)
                       };
        }



        private StudentDocument GetStudentDocument(long studentId, DocumentType documentType)
        {
            // Documents is indexed by document type. string.Format writes the enum's byte value
            // into the query text as the index, and only studentId is bound as a parameter.
            const string baseQuery = @"select sd from Student s, StudentDocument sd where s.Id=:studentId and sd = s.Documents[{0}]";
            var query = string.Format(baseQuery, (byte) documentType);
            return session.CreateQuery(query).SetParameter("studentId", studentId).UniqueResult<StudentDocument>();
        }

        public IList<DtoTestParticipant> GetParticipants(TestParticipantsType type, System.DateTime date)
        {
            // Selects enrollments whose ClassType is among those for the given participants type
            // and whose period contains date. HQL "between" includes both the begin and the end
            // date.
            const string query =
                @"select new DtoTestParticipantHelper(sic.Id, sic.Student.Person.Fio, sic.StudyType, sic.ClassType, sic.SchoolClass.Id)
from StudentInClass sic
where sic.ClassType in (:classTypes) and :date between sic.Period.BeginDate and sic.Period.EndDate";

            // The class types are turned into a list before binding, because SetParameterList
            // takes a collection.
            var helpers = session.CreateQuery(query).SetParameterList("classTypes", type.ClassTypes().ToList()).SetParameter("date", date)
                .List<DtoTestParticipantHelper>();

            return helpers.Select(t => ToDto(t)).ToList();
        }

        public void AddToTest(long testId, long studentInClassId)
        {
            // Saves one TestParticipant for each subject on the test, so the enrollment joins
            // every subject in one call. A test with no subjects saves nothing.
            var test = TestDao.Get(testId);
            var sic = StudentInClassDao.Get(studentInClassId);

            foreach (var egeSubject in test.Subjects)
            {
                Save(new TestParticipant {StudentInClass = sic, Subject = egeSubject, Test = test});       
            }
        }

        /// <summary>
        /// Removes every participant of the test, across all subjects and students. Rows are loaded
        /// first, then passed one by one to BaseDao.Delete.
        /// </summary>
        public void RemoveFromTest(long testId)
        {
            var participants = session.CreateQuery("from TestParticipant tp where tp.Test.Id=:testId")
                .SetParameter("testId", testId).List<TestParticipant>();

            foreach (var participant in participants)
            {
                Delete(participant);    
            }
        }

        public void AddToTestSubject(long testId, long subjectId, long studentInClassId)
        {
            // The single-subject counterpart of AddToTest: it saves exactly one row, whether or
            // not the subject is among the test's subjects.
            var test = TestDao.Get(testId);
            var egeSubject = EgeSubjectDao.Get(subjectId);

            Save(new TestParticipant { StudentInClass = StudentInClassDao.Get(studentInClassId), Subject = egeSubject, Test = test });       
        }

        public void RemoveFromTestSubject(long testId, long subjectId)
        {
            // Clears one subject of the test for every enrolled student, loading the rows and then
            // deleting them one by one.
            var participants =
                session.CreateQuery(
                    "from TestParticipant tp where tp.Test.Id=:testId and tp.Subject.Id=:egeSubjectId").SetParameter(
                    "testId", testId).SetParameter("egeSubjectId", subjectId).List<TestParticipant>();

            foreach (var participant in participants)
            {
                Delete(participant);
            }
        }

        public void RemoveFromTestSubject(long testId, long subjectId, long studentInClassId)
        {
            // Targets a single enrollment's row for one subject. UniqueResult throws if the triple
            // matches more than one row.
            var participant =
                session.CreateQuery(
                    "from TestParticipant tp where tp.Test.Id=:testId and tp.Subject.Id=:egeSubjectId and tp.StudentInClass.Id=:sicId").SetParameter(
                    "testId", testId).SetParameter("egeSubjectId", subjectId).SetParameter("sicId", studentInClassId).UniqueResult<TestParticipant>();

            Delete(participant);
        }

        private IList<long> GetTestParticipantsStudentInClassIds(long testId, long subjectId)
        {
            // "distinct" collapses repeated rows for the same enrollment, so each student appears
            // once in GetTestParticipants.
            var ids =
                session.CreateQuery(
                    "select distinct tp.StudentInClass.Id from TestParticipant tp where tp.Test.Id=:testId and tp.Subject.Id=:subjectId")
                       .SetParameter("testId", testId)
                       .SetParameter("subjectId", subjectId).List<long>();

            return ids;
        }
    }
}
