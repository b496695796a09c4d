using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид реквизита ОУ (справочник, читаемый через IUpdateDao).
    /// </summary>
    [Serializable]
    public class OuRequisiteType : BaseDtoDictionaryItem
    {
    }
}
