// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Куда выбыл ученик (справочник DX_LEAVING_PLACE_TYPE). The code names no member: values
    /// come from the database and are shown through LeavingPlaceTypeEx.
    /// </summary>
    public enum LeavingPlaceType
    {
    }
}
