using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Зрение (справочник D_VISION_TYPE).
    /// </summary>
    [Serializable]
    public class VisionType : BaseDtoDictionaryItem
    {
    }
}
