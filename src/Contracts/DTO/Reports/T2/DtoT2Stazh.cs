using System;
using Contracts.DTO.WorkerCard;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.T2
{
    /// <summary>
    /// Стаж работника в личной карточке (форма Т-2).
    /// </summary>
    [Serializable]
    public class DtoT2Stazh
    {
        public string Date { get; set; }
        public DtoWorkerStazh Total { get; set; }
        public DtoWorkerStazh Uninterrupted { get; set; }
        public DtoWorkerStazh TeachingJob { get; set; }
        public DtoWorkerStazh ExtraPaid { get; set; }
    }
}
