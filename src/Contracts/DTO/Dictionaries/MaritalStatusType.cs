using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Семейное положение (справочник D_MARITAL_STATUS_TYPE).
    /// </summary>
    [Serializable]
    public class MaritalStatusType : BaseDtoDictionaryItem
    {
    }
}
