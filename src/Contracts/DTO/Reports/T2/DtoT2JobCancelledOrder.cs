using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.T2
{
    /// <summary>
    /// Приказ об увольнении в личной карточке работника (форма Т-2).
    /// </summary>
    [Serializable]
    public class DtoT2JobCancelledOrder
    {
        public string OrderNumber { get; set; }
        public string OrderDate { get; set; }
        public string FireDate { get; set; }
        public string Reason { get; set; }
    }
}
