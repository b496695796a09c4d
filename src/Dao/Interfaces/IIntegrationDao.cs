using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.ProverimCom;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Matches students and lessons against exported data by date; not tied to one entity type.
    /// </summary>
    public interface IIntegrationDao
    {
        /// <summary>
        /// Получить список предметов/уроков для списка учеников
        /// </summary>
        /// <returns>Предметы/Уроки для id ученика</returns>
        Dictionary<long, List<LessonVariant>> FindLessons(IList<long> studentId, DateTime date);

        /// <summary>
        /// Поиск ученика по данным с учетом класса на который учится
        /// </summary>
        IList<StudentVariant> FindStudent(ConflictingStudent student, DateTime date);


        /// <summary>
        /// A null class type carries its own meaning here; excluded ids let a caller skip students
        /// already matched.
        /// </summary>
        IList<StudentVariant> FindStudent(ClassType? classType, DateTime date, IList<long> excludeStudents);
    }
}
