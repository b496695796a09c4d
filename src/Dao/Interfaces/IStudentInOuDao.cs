using System;
using System.Collections.Generic;

using Contracts.DTO;
using DB.Objects;
using Contracts.DTO.Reports.InOutLists;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Student stays in a school, opened on arrival.
    /// </summary>
    public interface IStudentInOuDao : IBaseDao<StudentInOu>
    {
        /// <summary>
        /// Выбрать на указанную дату
        /// </summary>
        /// <param name="studentId">ученик</param>
        /// <param name="date">дата</param>
        StudentInOu Get(long studentId, DateTime date);

        /// <summary>
        /// проверяет, есть ли такое прибытие в базе данных
        /// </summary>
        /// <param name="docSeria">серия документа</param>
        /// <param name="docNumber">нормер документа</param>
        /// <param name="date">дата прибытия</param>
        /// <returns>список - может быть пустой, если таких записей нет</returns>
        IList<StudentInOu> FindStudentInOu(string docSeria, string docNumber, DateTime date);
        /// <summary>
        /// Students who entered the listed schools between the dates.
        /// </summary>
        IList<DtoEnteredStudent> GetEnteredList(IList<long> ouIds, DateTime beginDate, DateTime endDate);
        /// <summary>
        /// The most recent stay.
        /// </summary>
        StudentInOu GetLast(long studentId);
        IList<StudentInOu> GetByOutOrder(long orderId);
    }
}
