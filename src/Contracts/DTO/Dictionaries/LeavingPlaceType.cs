// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Куда выбыл ученик (справочник DX_LEAVING_PLACE_TYPE). The code names no place, so the
    /// one member is the place a leave record gets by default; its text comes from LeavingPlaceTypeEx.
    /// </summary>
    public enum LeavingPlaceType
    {
        /// <summary>Не указано.</summary>
        NotSpecified
    }
}
