/*
 * Holds federal, regional and school hours for one subject group of a class type, all set through
 * a single constructor.
 */
using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudyPlan
{
    /// <summary>
    ///     Часы по группе предметов в учебном плане класса.
    /// </summary>
    [Serializable]
    public class DtoSubjectHours : DtoIdentified
    {
        /// <summary>
        /// The groupSubject argument is non-nullable, but the property is nullable, so only a later
        /// assignment can clear it.
        /// </summary>
        public DtoSubjectHours(long id, ClassType classType, GroupSubject groupSubject, double hoursFederal,
                               double hoursRegional, double hoursOu) : base(id)
        {
            ClassType = classType;
            GroupSubject = groupSubject;
            HoursFederal = hoursFederal;
            HoursRegional = hoursRegional;
            HoursOu = hoursOu;
        }

        public ClassType ClassType { get; set; }
        public GroupSubject? GroupSubject { get; set; }
        /// <summary>
        /// The three kinds of hours are stored apart; any total must be summed by the caller.
        /// </summary>
        public double HoursFederal { get; set; }
        public double HoursRegional { get; set; }
        public double HoursOu { get; set; }
    }
}
