using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Особенность семьи (справочник D_FAMILY_FEATURE_TYPE).
    /// </summary>
    [Serializable]
    public class FamilyFeatureType : BaseDtoDictionaryItem
    {
    }
}
