using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Учебный год. Создаётся также запросом
    /// "select new DtoStudyYear(y.Id, y.YearNumber, y.Period.BeginDate, y.Period.EndDate)".
    /// </summary>
    [Serializable]
    public class DtoStudyYear : DtoIdentified
    {
        public DtoStudyYear()
        {
        }

        public DtoStudyYear(long id, int yearNumber, DateTime beginDate, DateTime endDate)
            : base(id)
        {
            YearNumber = yearNumber;
            BeginDate = beginDate;
            EndDate = endDate;
        }

        /// <summary>
        /// Год начала (2011 для 2011/2012).
        /// </summary>
        public int YearNumber { get; set; }

        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Учебный год двумя календарными годами, например "2011/2012".
        /// </summary>
        public string YearText
        {
            get { return string.Format("{0}/{1}", YearNumber, YearNumber + 1); }
        }
    }
}
