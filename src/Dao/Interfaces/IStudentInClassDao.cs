using System;
using System.Collections.Generic;

using Contracts.DTO;
using DB.Objects;
using Contracts.DTO.Dictionaries;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Class membership spans opened and closed by enrolment and leaving orders.
    /// </summary>
    public interface IStudentInClassDao : IBaseDao<StudentInClass>
    {
        /// <summary>
        /// Получить информацию о связи ученика с группой (открытый связи)
        /// </summary>
        IEnumerable<StudentInClass> GetAllForStudent(long studentId);

        /// <summary>
        /// The span still open for the student, with no end yet.
        /// </summary>
        StudentInClass GetOpen(long studentId);
        StudentInClass GetForStudent(long studentId, long schoolClassId, DateTime dateTime);
        StudentInClass GetForStudent(long studentId, DateTime dateTime);

        /// <summary>
        /// These counts are all taken as of the date passed in.
        /// </summary>
        int GetCountStudentsByClassType(ClassType type, long ouId, DateTime now);
        int GetCountStudentsInOu(long ouId, DateTime now);
        int GetCountStudentsByStudyType(long ouId, DateTime now, StudyType studyType);
        int GetCountStudentsNotInOu(long ouId, DateTime now);
        /// <summary>
        /// Graduate counts are split by grade 9 and 11.
        /// </summary>
        int GetCountStudentsGraduate9(long ouId, DateTime now);
        int GetCountStudentsGraduate11(long ouId, DateTime now);
        int GetCountStudentsInClass(long schoolClassId, DateTime now);
        IList<StudentInClass> GetStudentsInOuList(long ouId, DateTime now);
        IList<Student> GetStudentsNoOuList(long ouId, DateTime now);
        IList<StudentInClass> GetStudentsListByStudyType(long ouId, DateTime now, StudyType studyType);
        IList<StudentInClass> GetStudentsListGraduate11(long ouId, DateTime now);
        IList<StudentInClass> GetStudentsListGraduate9(long ouId, DateTime now);
        IList<StudentInClass> GetStudentsListByClassType(ClassType classType, long ouId, DateTime now);

        /// <summary>
        /// Выгрузить все записи StudentInClass для списка студентов
        /// </summary>
        IList<StudentInClass> GetForStudents(IEnumerable<IHasId> students, DateTime now);

        /// <summary>
        /// Membership with the latest date, whether open or closed.
        /// </summary>
        StudentInClass GetStudentForLastDate(long studentId);

        /// <summary>
        /// Вернуть связь StudentInClass для заданного ученика в заданный класс
        /// </summary>
        StudentInClass GetForStudentAndOrderIn(long studentId, long orderId);

        /// <summary>
        /// Получить связь StudentInClass для указанного ученика, указанного класса и указанной даты выхода
        /// </summary>
        StudentInClass GetForStudentAndOrderOut(long studentId, long orderId);

        /// <summary>
        /// Получить заданный по заданному id приказа
        /// </summary>
        IList<StudentInClass> GetOpenedBy(long orderId);

        /// <summary>
        /// Получить заданный по заданному id приказа
        /// </summary>
        IList<StudentInClass> GetClosedBy(long orderId);

        /// <summary>
        /// Получить класс, в котором обучался ученик в заданную дату
        /// </summary>
        string GetSchoolClassName(long studentId, DateTime date);
        /// <summary>
        /// Spans as of the date, filtered by class types and schools.
        /// </summary>
        IList<StudentInClass> GetStudentsInClass(IList<ClassType> classTypes, DateTime date, IList<long> ouIdList);
        IList<StudentInClass> GetByOutOrder(long orderId);

        /// <summary>
        /// True if any listed student has a span opened after the date.
        /// </summary>
        bool HasOpenAfter(IList<long> studentIdList, DateTime date);
    }
}
