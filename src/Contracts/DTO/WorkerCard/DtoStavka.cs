using System;
using Contracts.DTO.Dictionaries;
using Contracts.Utils;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    ///     Ставка работника: должность, период работы, договор и оплата.
    /// </summary>
    [Serializable]
    public class DtoStavka
    {
        public double StavkaPercent { get; set; }
        public WorkerRating Rating { get; set; }
        public QualificationType Qualification { get; set; }
        public JobTypeEx JobType { get; set; }
        public JobCharacter JobCharacter { get; set; }
        /// <summary>
        ///     Оклад
        /// </summary>
        public double Money { get; set; }
        /// <summary>
        ///     Надбавка
        /// </summary>
        public double ExtraMoney { get; set; }
        public DateTime? WorkingStartDate { get; set; }
        /// <summary>
        ///     Пустая дата окончания означает открытый период
        /// </summary>
        public DateTime? WorkingEndDate { get; set; }
        public string TrialPeriod { get; set; }
        public string ContractNumber { get; set; }
        public DateTime? ContractDate { get; set; }
        public string Department { get; set; }
    }
}
