using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    ///     Награда работника и документ о ней.
    /// </summary>
    [Serializable]
    public class DtoWorkerAward : DtoIdentified
    {
        public WorkerAwardSubType AwardSubType { get; set; }
        public WorkerAwardType? AwardType { get; set; }
        public DateTime? AwardDate { get; set; }
        public string DocumentName { get; set; }
        public string DocumentSeria { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DocumentDate { get; set; }
    }
}
