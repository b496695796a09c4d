using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид деятельности выпускника после окончания школы (справочник D_AFTER_SCHOOL_ACTIVITY_TYPE).
    /// </summary>
    [Serializable]
    public class AfterSchoolActivityType : BaseDtoDictionaryItem
    {
    }
}
