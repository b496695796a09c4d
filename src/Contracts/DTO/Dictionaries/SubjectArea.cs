using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Образовательная область федерального учебного плана (справочник D_SUBJECT_AREA).
    /// </summary>
    [Serializable]
    public class SubjectArea : BaseDtoDictionaryItem
    {
    }
}
