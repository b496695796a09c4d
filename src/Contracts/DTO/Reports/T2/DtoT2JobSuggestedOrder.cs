using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.T2
{
    /// <summary>
    /// Приказ о переводе на другую работу в личной карточке работника (форма Т-2).
    /// </summary>
    [Serializable]
    public class DtoT2JobSuggestedOrder
    {
        public string OrderDate { get; set; }
        public string Department { get; set; }
        /// <summary>
        /// Position, qualification and rating, joined with ", ".
        /// </summary>
        public string JobWorkerClassRating { get; set; }
        public string Money { get; set; }
        public string Reason { get; set; }
    }
}
