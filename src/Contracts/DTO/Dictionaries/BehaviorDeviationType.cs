using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Отклонение в поведении (справочник D_BEHAVIOR_DEVIATION_TYPE).
    /// </summary>
    [Serializable]
    public class BehaviorDeviationType : BaseDtoDictionaryItem
    {
    }
}
