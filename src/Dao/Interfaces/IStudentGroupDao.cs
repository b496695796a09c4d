using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao.Interfaces {
    /// <summary>
    /// Student groups within classes and lessons.
    /// </summary>
    public interface IStudentGroupDao : IBaseDao<StudentGroup>
    {
        /// <summary>
        /// Получить лист групп по ученику
        /// </summary>
        /// <param name="studentId">Id ученика</param>
        /// <param name="now">Данный год</param>
        /// <returns>Список групп</returns>
        IEnumerable<StudentGroup> GetForStudent(long studentId, DateTime now);
        /// <summary>
        /// Counted as of the date; id is the group id.
        /// </summary>
        long GetStudentCount(long id, DateTime now);
        IList<StudentGroup> GetForClass(long schoolClassId);
        IList<StudentGroup> GetForLesson(long lessonId);
        IList<Lesson> GetForStudentGroup(long studentGroupId);
        /// <summary>
        /// Groups in the plan for one class type.
        /// </summary>
        IList<StudentGroup> GetForClassType(long studyPlanId, ClassType classType);

        /// <summary>
        /// Получить стандартную студенческую группу для класса
        /// </summary>
        /// <param name="schoolClassId">Id класса</param>
        StudentGroup GetDefault(long schoolClassId);

        /// <summary>
        /// Получить отношения со студентом для Классов и Групп
        /// </summary>
        /// <param name="studentId">Id ученика</param>
        IEnumerable<StudentInClassGroup> GetForStudent(long studentId);
    }
}
