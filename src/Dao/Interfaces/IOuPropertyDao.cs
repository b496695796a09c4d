using System.Collections.Generic;

using Contracts.DTO.Dictionaries;
using DB.Dao.Objects;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// School properties stored per school, folder and study year.
    /// </summary>
    public interface IOuPropertyDao : IBaseDao<OuProperty>
    {
        /// <summary>
        /// Вернуть список свойств ОУ для заданной папки свойств, ОУ и учебного года
        /// </summary>
        /// <param name="ouId">id ОУ</param>
        /// <param name="folder">папка свойств, для которой осуществляется выборка</param>
        /// <param name="studyYearId">id учебного года</param>
        IList<OuPropertyWithType> GetForFolder(long ouId, OuPropertyFolder folder, long studyYearId);

        /// <summary>
        /// Получить свойство для заданного ОУ, типа свойства ОУ и учебного года
        /// </summary>
        /// <param name="ouId">id ОУ</param>
        /// <param name="oupType">тип свойства ОУ</param>
        OuProperty GetForOuPropertyType(long ouId, OuPropertyType oupType, long studyYearId);
        
        /// <summary>
        /// Получить сумму свойств типа propertyType за указанный период
        /// </summary>
        /// <param name="ouList">список школ</param>
        /// <param name="year">учебный год</param>
        /// <param name="propertyType">тип свойства</param>
        /// <returns>сумма значений аттрибутов ОУ</returns>
        double Sum(IList<Ou> ouList, StudyYear year, OuPropertyType propertyType);
        
        /// <summary>
        /// Проверить наличие свойств с введенными данными для заданного учебного года
        /// </summary>
        /// <param name="ouId">id ОУ</param>
        /// <param name="studyYearId">id учебного года</param>
        bool IsPropertiesExists(long ouId, long studyYearId);

        /// <summary>
        /// Получить все свойства для заданного ОУ и учебного года
        /// </summary>
        /// <param name="ouId">id ОУ</param>
        /// <param name="studyYearId">id учебного года</param>
        IList<OuProperty> GetAll(long ouId, long studyYearId);

    }
}
