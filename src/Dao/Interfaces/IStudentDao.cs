using System;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Kinder;
using Contracts.DTO.Reports.InOutLists;
using Contracts.DTO.StudentCard;
using DB.Objects;

namespace DB.Dao.Interfaces{

    /// <summary>
    /// Students: lookup, existence checks, counts, codes and listings.
    /// </summary>
    public interface IStudentDao : IBaseDao<Student>{
        /// <summary>
        /// Personal account number is stored per school and date, so it can differ between schools.
        /// </summary>
        string GetLkNumber(long studentId, DateTime date, long ouId);

        /// <summary>
        /// Writes the number for that student, school and date.
        /// </summary>
        void SetLkNumber(string lkNumber, long studentId, DateTime date, long ouId);

        /// <summary>
        /// вернуть список учащихся по классу
        /// </summary>
        /// <param name="schoolClassId"> id класса </param>
        /// <param name="date"> дата </param>
        /// <returns> ученики класса </returns>
        IList<Student> GetByClass(long schoolClassId, DateTime date);

        /// <summary>
        /// вернуть список учащихся по классу
        /// </summary>
        /// <param name="schoolClassId"> id класса </param>
        /// <returns> ученики класса </returns>
        IList<StudentInClass> GetAllByClass(long schoolClassId);

        /// <summary>
        /// Возвращает кол-во учеников добавленных в текущем году
        /// </summary>
        /// <returns>
        /// количество учеников
        /// </returns>
        long GetNewStudentsCount();

        /// <summary>
        /// проверяет, существует ли ученик с такими данными данными
        /// </summary>
        /// <param name="family">фаммлия</param>
        /// <param name="name">имя</param>
        /// <param name="surname">отчество</param>
        /// <returns>true - если существует, false - если не существует</returns>
        bool IsExist(string family, string name, string surname, string documentNumber ,DateTime? birthdate, DateTime now);

        /// <summary>
        /// Студенты для  Pad
        /// </summary>
        IList<Student> GetByClassAndLesson(long schoolClassId, long lessonId, DateTime now);


        /// <summary>
        /// получить список учащихся для алфавитной книги
        /// </summary>
        /// <param name="letter">буква</param>
        /// <param name="OuId">ид ОУ</param>
        /// <param name="date">дата на которую выбрать</param>
        IList<DtoAlphabetBook> GetStudentsForAlphabetBook(char letter, long OuId, DateTime date);

        IList<Student> GetAllForDate(DateTime dateTime);

        /// <summary>
        /// A null birthDate leaves the date out of the search.
        /// </summary>
        IList<Student> FindStudents(string family, string name, string patronymic, DateTime? birthDate);

        IList<DtoKinderGroup> GetKinderGroupList();
        IList<DtoNewKinder> GetKinderListByGroup(string nameGroup);

        /// <summary>
        /// Получить последний номер кияско кода ученика
        /// </summary>
        /// <param name="ouCode">код школы (первая половина кода ученика)</param>
        long GetLastKiasuoCodeNumber(string ouCode);

        /// <summary>
        /// Обновить ЕГЭ номер ученика
        /// </summary>
        /// <param name="studentId">ид ученика</param>
        /// <param name="newUid">новый номер ЕГЭ (уникальный код ученика)</param>
        void UpdateEgeUid(long studentId, string newUid);
    }
}
