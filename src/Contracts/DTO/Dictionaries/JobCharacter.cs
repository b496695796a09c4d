using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Характер работы (справочник D_JOB_CHARACTER).
    /// </summary>
    [Serializable]
    public class JobCharacter : BaseDtoDictionaryItem
    {
    }
}
