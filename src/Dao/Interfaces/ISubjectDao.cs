using System;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Subjects of a school, grouped by service.
    /// </summary>
    public interface ISubjectDao : IBaseDao<Subject>
    {
        /// <summary>
        /// проверяет, существует ли такая дисциплина для данной услуги 
        /// в данном ОУ в данной услуге
        /// </summary>
        /// <param name="subjectName">название дисциплины</param>
        /// <param name="group">услуга</param>
        /// <param name="id">id дисциплины</param>
        bool SubjectExists(string subjectName, GroupSubject group, long id);

        /// <summary>
        /// существует ли непустой список уроков для данного предмета
        /// </summary>
        bool HasLessons(long subjectId);

        /// <summary>
        /// Получить список всех дисциплин для моего ОУ по заданной услуге
        /// </summary>
        IList<DtoSubject> GetSubjectList(GroupSubject groupSubject, long ouId);

        /// <summary>
        /// Получить все предметы студента за данный семестр
        /// </summary>
        /// <param name="studentId">Id студента</param>
        /// <param name="now">Данный семестр</param>
        /// <returns>Список предметов студента</returns>
        IList<DtoSubject> GetForStudent(long studentId, DateTime now);
    }
}
