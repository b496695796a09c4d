using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Орган, издавший приказ об аттестации (справочник D_PRIKAZ_ORGAN_TYPE).
    /// </summary>
    [Serializable]
    public class PrikazOrganType : BaseDtoDictionaryItem
    {
    }
}
