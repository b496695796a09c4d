using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Data access for subjects. Subjects with no OuId are shared by all schools.
    /// </summary>
    public class SubjectDao : BaseDao<Subject>, ISubjectDao
    {
        /// <summary>
        /// True if another subject of the group already has exactly this name. The subject's own
        /// id is excluded, so keeping its current name passes; a new subject passes its unsaved id.
        /// </summary>
        public bool SubjectExists(string subjectName, GroupSubject group, long id)
        {
            return session.CreateQuery(@"select count(s.Id) from Subject s
where s.Id <> :id and s.Text = :subjectName and s.GroupSubject = :group")
                .SetParameter("id", id)
                .SetParameter("subjectName", subjectName)
                .SetParameter("group", group)
                .UniqueResult<long>() > 0;
        }

        public bool HasLessons(long subjectId)
        {
            return session.CreateQuery("select count(l.Id) from Lesson l where l.Subject.Id = :subjectId")
                .SetParameter("subjectId", subjectId)
                .UniqueResult<long>() > 0;
        }

        /// <summary>
        /// The school's own subjects of the group together with the shared ones, by name.
        /// </summary>
        public IList<DtoSubject> GetSubjectList(GroupSubject groupSubject, long ouId)
        {
            return session.CreateQuery(@"from Subject s
where (s.OuId = :ouId or s.OuId is null) and s.GroupSubject = :groupSubject
order by s.Text")
                .SetParameter("ouId", ouId)
                .SetParameter("groupSubject", groupSubject)
                .List<Subject>()
                .Select(s => s.ToDtoSubject())
                .ToList();
        }

        /// <summary>
        /// Subjects of the lessons given to the student's groups in the classes the student is in
        /// on the date; a subject taught in several groups comes once.
        /// </summary>
        public IList<DtoSubject> GetForStudent(long studentId, DateTime now)
        {
            return session.CreateQuery(@"select distinct lig.Lesson.Subject
from StudentInClassGroup sig, LessonsInGroup lig
where sig.StudentInClass.Student.Id = :studentId and lig.Group = sig.Group
and :now between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate")
                .SetParameter("studentId", studentId)
                .SetParameter("now", now)
                .List<Subject>()
                .Select(s => s.ToDtoSubject())
                .ToList();
        }
    }
}
