using System.Collections.Generic;
using System.Linq;
using DB.Objects;

namespace DB.Reports2009.Rik83
{
    public partial class Rik83ReportGenerator
    {
        /// <summary>
        /// Subjects the worker teaches in the study year, one entry per subject: its inner id,
        /// group, the hours of its lessons summed over the worker's classes (federal, regional and
        /// school hours), the lowest class it is taught in, and its text.
        /// </summary>
        private IList<Rik83SubjectInfo> GetSubjectList(long workerId, StudyYear studyYear)
        {
            return session.CreateQuery(@"select s.InnerId, s.GroupSubject, sum(sh.HoursFederal + sh.HoursRegional + sh.HoursOu), min(spc.ClassType), s.Text
from Lesson l join l.Subject s join l.SubjectHours sh join sh.StudyPlan spc
where l.Teacher.Id = :workerId
and spc.StudyPlan.StudyYear.Id = :studyYearId
group by s.InnerId, s.GroupSubject, s.Text")
                .SetParameter("workerId", workerId)
                .SetParameter("studyYearId", studyYear.Id)
                .List<object[]>()
                .Select(SubjectInnersToRik83SubjectInfoMapper)
                .ToList();
        }
    }
}
