using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид занятости работника с названием (справочник DX_JOB_TYPE).
    /// </summary>
    [Serializable]
    public class JobTypeEx : DtoEnumDictionaryItem<JobType>
    {
    }
}
