using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Components
{
    /// <summary>
    ///     Период: дата начала и дата окончания. Открытый период хранится с окончанием
    ///     DateTime.MaxValue.
    /// </summary>
    [Serializable]
    public class Period
    {
        public Period()
        {
        }

        public Period(DateTime? beginDate, DateTime? endDate)
        {
            BeginDate = beginDate;
            EndDate = endDate;
        }

        /// <summary>
        ///     Дата начала
        /// </summary>
        public virtual DateTime? BeginDate { get; set; }

        /// <summary>
        ///     Дата окончания
        /// </summary>
        public virtual DateTime? EndDate { get; set; }

        /// <summary>
        ///     Попадает ли дата в период, обе границы включительно (как "between" в запросах).
        ///     Пустая граница даёт false.
        /// </summary>
        public virtual bool Contains(DateTime date)
        {
            return BeginDate <= date && EndDate >= date;
        }
    }
}
