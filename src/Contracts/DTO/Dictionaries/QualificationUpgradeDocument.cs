using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Документ о повышении квалификации или переподготовке.
    /// </summary>
    [Serializable]
    public class QualificationUpgradeDocument : BaseDtoDictionaryItem
    {
    }
}
