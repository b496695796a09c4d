/*
 * Holds a class study plan for display along with its hours per subject group. Both linking ids
 * are nullable, so either link may be missing.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudyPlan
{
    /// <summary>
    ///     Учебный план класса.
    /// </summary>
    [Serializable]
    public class DtoStudyPlanForClassPad : DtoIdentified
    {
        public string Text { get; set; }
        public string ShortText { get; set; }
        public ClassType ClassType { get; set; }
        public bool IsFiveDaysWeek { get; set; }
        public long? ClassTypeInFederalPlanId { get; set; }
        public long? StudyPlanId { get; set; }
        /// <summary>
        /// This stays null until assigned, because the class has no constructor that creates the
        /// list.
        /// </summary>
        public List<DtoSubjectHours> SubjectHourses { get; set; }
    }
}
