using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Components
{
    /// <summary>
    ///     Решение педагогического совета: номер и дата протокола.
    /// </summary>
    [Serializable]
    public class TeacherCouncilDecision
    {
        public TeacherCouncilDecision()
        {
        }

        public TeacherCouncilDecision(string number, DateTime? date)
        {
            Number = number;
            Date = date;
        }

        /// <summary>
        ///     Номер протокола
        /// </summary>
        public virtual string Number { get; set; }

        /// <summary>
        ///     Дата решения
        /// </summary>
        public virtual DateTime? Date { get; set; }
    }
}
