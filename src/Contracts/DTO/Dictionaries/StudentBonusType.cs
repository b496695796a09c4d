using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид поощрения ученика (справочник D_STUDENT_BONUS_TYPE).
    /// </summary>
    [Serializable]
    public class StudentBonusType : BaseDtoDictionaryItem
    {
    }
}
