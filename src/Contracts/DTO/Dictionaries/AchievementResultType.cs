using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Результат ученика в мероприятии (справочник D_ACHIEVEMENT_RESULT_TYPE).
    /// </summary>
    [Serializable]
    public class AchievementResultType : BaseDtoDictionaryItem
    {
    }
}
