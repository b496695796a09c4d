using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Достаток семьи (справочник D_FAMILY_INCOME_TYPE).
    /// </summary>
    [Serializable]
    public class FamilyIncomeType : BaseDtoDictionaryItem
    {
    }
}
