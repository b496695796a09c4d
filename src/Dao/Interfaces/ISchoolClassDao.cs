using System;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.SchoolClass;
using Contracts.DTO.Statistics;
using DB.Objects;

namespace DB.Dao.Interfaces {
    /// <summary>
    /// Classes: listing by plan and date, ranges of grades, class masters and student counts.
    /// </summary>
    public interface ISchoolClassDao : IBaseDao<SchoolClass> {
        /// <summary>
        /// Получить список классов, используемый для выпадающего меню
        /// </summary>
        IList<DtoSchoolClass> GetDtoList(long studyPlanId, DateTime now, ClassType? classType);

        /// <summary>
        /// Проверка использования класса в заполнении КонтингентПоКлассам
        /// </summary>
        /// <param name="id">класс</param>
        bool HasStudentInClassRecords(long id);

        /// <summary>
        /// удалить класс
        /// </summary>
        /// <param name="id">класс</param>
        void DeleteEmptyClass(long id);

        /// <summary>
        /// Получить классы, ведуемые данным классным руководителем
        /// </summary>
        /// <param name="workerId">сотрудник</param>
        /// <param name="studyPlanId">учебный план</param>
        /// <returns>список классов</returns>
        IList<SchoolClass> GetClassesByClassMaster(long workerId, long studyPlanId);

        /// <summary>
        /// Получить список классов на дату date
        /// </summary>
        /// <param name="date">дата</param>
        /// <returns>список классов</returns>
        IList<DtoSchoolClass> GetDtoListByDate(DateTime date);

        /// <summary>
        /// Получить сами классы на дату date
        /// </summary>
        /// <param name="ouId">ид ОУ</param>
        /// <param name="date">дата на которую выбираем классы</param>
        /// <returns>список классов</returns>
        IList<SchoolClass> GetListByDate(long ouId, DateTime date);

        /// <summary>
        /// Получить список классов для планшетов
        /// </summary>
        IList<DtoSchoolClassPad> GetClassListForPad(long studyPlanId, DateTime now);

        /// <summary>
        /// классы по ид формы обучения
        /// </summary>
        /// <param name="studyPlanId">ид формы обучения</param>
        IList<SchoolClass> GetClassesByStudyPlan(long studyPlanId);

        /// <summary>
        /// Получить классы, посещающие палы с отклонениями в развитии
        /// </summary>
        /// <param name="ouId">ид ОУ</param>
        /// <param name="includePhysically">включать ли учеников с задержкой\нарушением физического развития в выборку</param>
        /// <param name="includeMentally">включать ли учеников с задержкой\нарушением психического развития в выборку</param>
        /// <param name="includePsycho">включать ли учеников с нарушением поведения в выборку</param>
        /// <param name="includeCompensatory">включать ли учеников со смешанными нарушениями развития в выборку</param>
        /// <param name="yearId">ид года</param>
        IList<SchoolClass> GetClassesWithBadHealth(long ouId, bool includePhysically, bool includeMentally, bool includePsycho, bool includeCompensatory, long yearId);

        /// <summary>
        /// подготовка данных для 1509, отдел 04-02
        /// </summary>
        /// <param name="studyPlanId">ид формы обучения</param>
        /// <param name="min">старт</param>
        /// <param name="max">финиш</param>
        /// <returns>список классов</returns>
        IList<SchoolClass> GetDayClassesWithoutCorrection(long studyPlanId, ClassType min, ClassType max);

        /// <summary>
        /// подготовка данных для 1509, отдел 06
        /// </summary>
        /// <param name="studyPlanId">ид формы обучения</param>
        /// <param name="min">старт</param>
        /// <param name="max">финиш</param>
        /// <returns>список классов</returns>
        IList<SchoolClass> GetDayClassesWithCorrection(long studyPlanId, ClassType min, ClassType max);

        /// <summary>
        /// получить кол-во классов в указанном диапазоне
        /// </summary>
        /// <param name="studyPlanId">ид формы обучения</param>
        /// <param name="min">старт</param>
        /// <param name="max">финиш</param>
        /// <returns>кол-во классов</returns>
        long GetClassesCountByRange(long studyPlanId, ClassType min, ClassType max);

        /// <summary>
        /// получить список классов для года
        /// </summary>
        /// <param name="ouId">ид ОУ</param>
        /// <param name="studyYearId">год</param>
        /// <returns>спсисок классов</returns>
        IList<SchoolClass> Get(long ouId, long studyYearId);

        /// <summary>
        /// Counted as of the date, as membership changes through the year.
        /// </summary>
        long GetStudentCount(long schoolClassId, DateTime date);

        IList<DtoSchoolClassInfo> GetSchoolClassListInfo(long ouId, DateTime date);

        /// <summary>
        /// Кешировать все данные по классу
        /// </summary>
        /// <param name="schoolClassId">Id класса</param>
        void PrecacheClassEntities(long schoolClassId);

        /// <summary>
        /// Проверить является ли сотрудник классным руководителем указанного класса
        /// </summary>
        bool IsWorkerClassMaster(long schoolClassId, long workerId);

        /// <summary>
        /// получить список классов для планшетов для классных руководителей
        /// </summary>
        IList<DtoSchoolClassPad> GetClassListForPadForClassMaster(long studyPlanId, DateTime date, long workerId);
    }
}
