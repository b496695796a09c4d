using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид повышения квалификации (справочник D_UPGRADE_TYPE).
    /// </summary>
    [Serializable]
    public class UpgradeType : BaseDtoDictionaryItem
    {
    }
}
