/*
 * Carries one test participant's mark row, built by an HQL "select new" projection, with the
 * student's name, class data and up to two identity documents. The three constructors match
 * different projection shapes. Only the first sets StudentId, only the second and third set
 * PassportRF, and only the third sets BirthCertificate. Any property a constructor does not take
 * keeps its default of 0 or null.
 */
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao
{
    public class DtoTestParticipantMarkHelper
    {
        /// <summary>
        /// This is the shape the marks query in TestParticipantDao selects; it passes StudentId so
        /// that the student's documents can be fetched afterwards with one query per row.
        /// </summary>
        public DtoTestParticipantMarkHelper(long id, long studentId, Fio fio, StudyType studyType, ClassType classType, SchoolClass schoolClass, int mark5, int mark100, long version)
        {
            Id = id;
            StudentId = studentId;
            Fio = fio;
            SchoolClass = schoolClass;
            StudyType = studyType;
            ClassType = classType;
            Mark5 = mark5;
            Mark100 = mark100;
            Version = version;
        }

        /// <summary>
        /// StudentId stays 0 with this overload, so no later lookup by student id can find
        /// documents.
        /// </summary>
        public DtoTestParticipantMarkHelper(long id, Fio fio, StudyType studyType, ClassType classType, SchoolClass schoolClass, StudentDocument passportRF, int mark5, int mark100, long version)
        {
            Id = id;
            Fio = fio;
            SchoolClass = schoolClass;
            PassportRF = passportRF;
            StudyType = studyType;
            ClassType = classType;
            Mark5 = mark5;
            Mark100 = mark100;
            Version = version;
        }

        public DtoTestParticipantMarkHelper(long id, Fio fio, StudyType studyType, ClassType classType, SchoolClass schoolClass, StudentDocument passportRF, StudentDocument birthCertificate, int mark5, int mark100, long version)
        {
            Id = id;
            Fio = fio;
            SchoolClass = schoolClass;
            PassportRF = passportRF;
            BirthCertificate = birthCertificate;
            StudyType = studyType;
            ClassType = classType;
            Mark5 = mark5;
            Mark100 = mark100;
            Version = version;
        }

        public long Id { get; set; }
        /// <summary>
        /// Read by TestParticipantDao.ToDto to query the student's passport or birth certificate.
        /// </summary>
        public long StudentId { get; set; }
        public long Version { get; set; }
        public Fio Fio { get; set; }
        public SchoolClass SchoolClass { get; set; }
        public StudyType StudyType { get; set; }
        public ClassType ClassType { get; set; }
        public int Mark5 { get; set; }
        public int Mark100 { get; set; }
        public StudentDocument PassportRF { get; set; }
        public StudentDocument BirthCertificate { get; set; }
    }
}
