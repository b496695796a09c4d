/*
 * Holds a Fio together with one StudentMark; the constructor sets both.
 */
using Contracts.DTO.Components;
using DB.Objects;

namespace DB.Dao.Objects
{
    public class SubjectTeacherReportHelper
    {
        public Fio Fio { get; set; }

        public StudentMark Mark { get; set; }

        public SubjectTeacherReportHelper(Fio fio, StudentMark mark)
        {
            Fio = fio;
            Mark = mark;
        }
    }
}
