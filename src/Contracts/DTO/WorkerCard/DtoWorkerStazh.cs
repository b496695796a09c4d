using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    ///     Стаж работника одного вида: лет, месяцев, дней на дату.
    /// </summary>
    [Serializable]
    public class DtoWorkerStazh
    {
        public DtoWorkerStazh(string stazhType, int stazhYears, int stazhMonths, int stazhDays, DateTime? stazhDate)
        {
            StazhType = stazhType;
            StazhYears = stazhYears;
            StazhMonths = stazhMonths;
            StazhDays = stazhDays;
            StazhDate = stazhDate;
        }

        public string StazhType { get; set; }
        public int StazhYears { get; set; }
        public int StazhMonths { get; set; }
        public int StazhDays { get; set; }
        public DateTime? StazhDate { get; set; }
    }
}
