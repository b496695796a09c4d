/*
 * Holds one student-in-class row built by an HQL "select new" projection. The constructor takes
 * only the school class id, so SchoolClass stays null until it is loaded separately through a
 * session.
 */
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao
{
    public class DtoTestParticipantHelper
    {
        public DtoTestParticipantHelper(long studentInClassId, Fio fio, StudyType studyType, ClassType classType, long? schoolClassId)
        {
            StudentInClassId = studentInClassId;
            Fio = fio;
            SchoolClassId = schoolClassId;
            StudyType = studyType;
            ClassType = classType;
        }

        public long StudentInClassId { get; set; }
        public Fio Fio { get; set; }
        /// <summary>
        /// Not set by the constructor; LoadSchoolClass fills it from SchoolClassId.
        /// </summary>
        public SchoolClass SchoolClass { get; set; }
        public long? SchoolClassId { get; set; }
        public StudyType StudyType { get; set; }
        public ClassType ClassType { get; set; }
    }
}
