using System.Collections.Generic;

using DB.Objects;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudentCard;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Student marks, including standard marks by type.
    /// </summary>
    public interface IStudentMarkDao : IBaseDao<StudentMark>
    {
        /// <summary>
        /// Получить список штатных отметок для заданных ученика и урока из журнала
        /// </summary>
        IDictionary<StandardMarkType, StudentMark> GetStandartMarks(long studentId, long lessonId);

        /// <summary>
        /// Возвращает все штатные отметки, полученные учеником
        /// </summary>
        IEnumerable<StudentMark> GetStandartMarks(long studentId);

        IList<StudentMark> GetForStudentAndMarkType(long studentId, long markTypeId);

        IList<StudentMark> GetForMarkType(MarkType markType);

        /// <summary>
        /// Full study history of the student.
        /// </summary>
        DtoEduHistory GetStudentEduHistory(long studentId);
    }
}
