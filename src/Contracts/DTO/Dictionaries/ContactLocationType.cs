using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип места контакта: дом, школа и т. п. (справочник D_CONTACT_LOCATION_TYPE).
    /// </summary>
    [Serializable]
    public class ContactLocationType : BaseDtoDictionaryItem
    {
    }
}
