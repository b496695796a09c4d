using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Место жительства ребёнка-сироты (справочник D_ORPHAN_HOME_TYPE).
    /// </summary>
    [Serializable]
    public class OrphanHomeType : BaseDtoDictionaryItem
    {
    }
}
