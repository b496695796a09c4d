using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Откуда прибыл ученик (справочник D_WHERE_FROM_TYPE).
    /// </summary>
    [Serializable]
    public class WhereFromType : BaseDtoDictionaryItem
    {
    }
}
