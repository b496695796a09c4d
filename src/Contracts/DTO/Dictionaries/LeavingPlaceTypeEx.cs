using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Куда выбыл ученик, с названием (справочник DX_LEAVING_PLACE_TYPE).
    /// </summary>
    [Serializable]
    public class LeavingPlaceTypeEx : DtoEnumDictionaryItem<LeavingPlaceType>
    {
    }
}
