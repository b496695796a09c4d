using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Учебный план ОУ на учебный год.
    /// </summary>
    [Serializable]
    public class DtoStudyPlan : DtoIdentified
    {
    }
}
