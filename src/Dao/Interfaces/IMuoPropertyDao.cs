using System.Collections.Generic;

using Contracts.DTO.Dictionaries; 
using DB.Dao.Objects;
using DB.Objects;


namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Education office properties; every value is stored per passport and study year.
    /// </summary>
    public interface IMuoPropertyDao : IBaseDao<MuoProperty>
    {
        /// <summary>
        /// Получить список свойств из заданной папки свойств МСУО
        /// </summary>
        IList<MuoPropertyWithType> GetForFolder(long passportId, MuoPropertyFolder folder, long studyYearId);

        /// <summary>
        /// Проверить наличие свойств с введенными данными для заданного учебного года
        /// </summary>
        /// <param name="muoId">id паспорта МСУО</param>
        /// <param name="studyYearId">id учебного года</param>
        bool IsPropertiesExists(long muoId, long studyYearId);

        /// <summary>
        /// Получить список всех свойств для заданного учебного года
        /// </summary>
        /// <param name="muoId">id паспорта МСУО</param>
        /// <param name="studyYearId">id учебного года</param>
        IList<MuoProperty> GetAll(long muoId, long studyYearId);

        /// <summary>
        /// Полечить свойство МСУО для заданного типа свойства и учебного года
        /// </summary>
        /// <param name="muoPassportId">id паспорта МСУО</param>
        /// <param name="muoPropertyType">тип свойства</param>
        /// <param name="studyYearId">id учебного года</param>
        MuoProperty Get(long muoPassportId, MuoPropertyType muoPropertyType, long studyYearId);
    }
}
