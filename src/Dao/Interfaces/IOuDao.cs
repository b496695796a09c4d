using System;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.LessonsPad;
using Contracts.DTO.SchoolBus;
using DB.Objects;

namespace DB.Dao.Interfaces {
    /// <summary>
    /// Schools, with their subjects, staff and student counts, codes and report selection.
    /// </summary>
    public interface IOuDao : IBaseDao<Ou> {
        /// <summary>
        /// Получить ОУ по ApplicationServer
        /// </summary>
        Ou Get(ApplicationServer server);

        /// <summary>
        /// получить список используемых в ОУ дисциплин
        /// </summary>
        /// <param name="ouId">ид ОУ</param>
        IList<DtoSubject> GetUsedSubjects(long ouId);

        /// <summary>
        /// Получить список уроков для заданного предмета за заданный период в трех параллелях обучения
        /// </summary>
        IList<DtoLessonBySubject> GetLessonsForSubject(long subjectId, long studyPlanId, DateTime date);

        /// <summary>
        /// Вернуть список предметов для заданной услуги
        /// </summary>
        IList<Subject> GetSubjectsForGroup(GroupSubject group, long ouId);

        /// <summary>
        /// Вернуть список ваканский для заданного ОУ
        /// </summary>
        IList<Vacancy> GetVacancyList(long ouId);

        /// <summary>
        /// получить ОУ по его ид
        /// </summary>
        /// <param name="ouId">ид ОУ</param>
        DtoOu GetDto(long ouId);

        /// <summary>
        ///  вернуть список охранных укреплений ОУ
        /// </summary>
        /// <param name="ouId">ид ОУ</param>
        /// <returns>список укреплений ОУ</returns>
        IList<DtoCabinetSecurity> GetCabinetSecurityList(long ouId);

        /// <summary>
        /// вернуть список школьных автобусов ОУ
        /// </summary>
        /// <param name="ouId">ид ОУ</param>
        /// <returns>список автобусов</returns>
        IList<DtoSchoolBus> GetSchoolBusList(long ouId);

        /// <summary>
        /// Получить список ОУ для заданного паспорта МСУО (города)
        /// </summary>
        /// <param name="muoPassportId">id паспорта МСУО</param>
        IList<DtoOu> GetRegionOus(long muoPassportId);
        
        /// <summary>
        /// Получить группу детских садов (группа у которой данный детский сад подчиняется)
        /// </summary>
        IList<DtoOu> GetGroup(long ouId);

        /// <summary>
        /// подсчитываем и выдаем количество преподавателе в ОУ
        /// </summary>
        int GetCountTeacherInOu(Ou ou, DateTime currentDate);

        /// <summary>
        /// Выдать количество учащихся в ОУ
        /// </summary>
        long GetCountOfStudentsInOu(long ouId, DateTime date);

        /// <summary>
        /// Выдает кияско код ОУ
        /// </summary>
        /// <param name="ouId">ид ОУ</param>
        /// <returns>кияско код ОУ</returns>
        string GetKiasuoCode(long ouId);

        /// <summary>
        /// получить список ОУ с количеством обучающихся
        /// </summary>
        /// <param name="regionAppServerId">ид регионального сервера</param>
        /// <param name="date">дата для расчета обучающихся</param>
        IList<Contracts.DTO.Statistics.DtoOuWithCount> GetOuListWithStudentsCount(long regionAppServerId, DateTime date);

        /// <summary>
        /// Получить класс ОУ по id
        /// </summary>
        /// <param name="ouId">id ОУ</param>
        /// <returns>класс ОУ или null, если класс ОУ не определен</returns>
        OuClass? GetOuClass(long ouId);

        /// <summary>
        /// Получить Кияско код для следующей школы
        /// </summary>
        /// <param name="muo">МСУО</param>
        long GetNextKiasuoCode(ApplicationServer muo);

        /// <summary>
        /// Получить ДТО ОУ по id серверного приложения
        /// </summary>
        /// <param name="appServerId">id серверного приложения</param>
        DtoOu GetDtoByAppServerId(long appServerId);

        /// <summary>
        /// получить информацию для экспорта в проверим
        /// </summary>
        /// <param name="ouId">id ОУ</param>
        /// <param name="date">дата экспорта</param>
        IEnumerable<object[]> GetDataForProverimExport(long ouId, DateTime date);

        /// <summary>
        /// Получить список ОУ для заданного МСУО и типа отчета (ОУ должны иметь отпечатки аппаратуры, по которым построен отчет)
        /// </summary>
        /// <param name="appServerId">id серверного приложения</param>
        /// <param name="reportType">тип отчета</param>
        /// <param name="excludeNonstateOus">true - исключить негосударственные ОУ, false - не исключать</param>
        IList<Ou> GetOuList(long appServerId, ReportType reportType, bool excludeNonstateOus);

        /// <summary>
        /// Получить список ОУ в соответствии с введенными в диалоге данными
        /// </summary>
        /// <param name="reportType">тип отчета</param>
        /// <param name="excludeNonstateOus">true - исключить негосударственные ОУ, false - не исключать</param>
        IList<Ou> GetOuList(IList<DtoOu> dtoOuList, ReportType reportType, bool excludeNonstateOus);
    }
}
