using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Links a leaving reason to a leaving place.
    /// </summary>
    public interface IReasonToPlaceTypeDao : IBaseDao<ReasonToPlaceType>
    {
        /// <summary>
        /// Получить справочный элемент по коду ОО и типу выбытия
        /// </summary>
        /// <param name="reason">Тип выбытия</param>
        /// <param name="place">Место выбытия</param>
        ReasonToPlaceType Get(LeavingReasonType reason, LeavingPlaceType place);
    }
}
