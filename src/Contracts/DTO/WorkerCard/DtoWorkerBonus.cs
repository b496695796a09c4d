using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    ///     Поощрение работника.
    /// </summary>
    [Serializable]
    public class DtoWorkerBonus : DtoIdentified
    {
        public WorkerBonusType BonusType { get; set; }
        public string BonusMotiv { get; set; }
        public string BonusReason { get; set; }
        public double BonusSumm { get; set; }
        /// <summary>
        ///     Поощрение создано приказом
        /// </summary>
        public bool CreatedByOrder { get; set; }
    }
}
