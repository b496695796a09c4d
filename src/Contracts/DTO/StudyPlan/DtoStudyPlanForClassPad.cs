using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudyPlan
{
    /// <summary>
    ///     Учебный план класса.
    /// </summary>
    [Serializable]
    public class DtoStudyPlanForClassPad
    {
    }
}
