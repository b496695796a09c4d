using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Группа здоровья (справочник D_HEALTH_GROUP_TYPE).
    /// </summary>
    [Serializable]
    public class HealthGroupType : BaseDtoDictionaryItem
    {
    }
}
