using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Группа для занятий физкультурой (справочник D_PT_LESSON_GROUP_TYPE).
    /// </summary>
    [Serializable]
    public class PTLessonGroupType : BaseDtoDictionaryItem
    {
    }
}
