using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Предмет, по которому открыта вакансия (справочник D_SUBJECT_VACANCY_TYPE).
    /// </summary>
    [Serializable]
    public class SubjectVacancyType : BaseDtoDictionaryItem
    {
    }
}
