using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Основание для повышения квалификации или переподготовки.
    /// </summary>
    [Serializable]
    public class QualificationUpgradeReason : BaseDtoDictionaryItem
    {
    }
}
