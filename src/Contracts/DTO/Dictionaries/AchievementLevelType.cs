using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Уровень достижения ученика (справочник D_ACHIEVEMENT_LEVEL_TYPE).
    /// </summary>
    [Serializable]
    public class AchievementLevelType : BaseDtoDictionaryItem
    {
    }
}
