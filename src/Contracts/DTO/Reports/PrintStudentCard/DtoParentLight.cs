using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.PrintStudentCard
{
    /// <summary>
    /// Родитель в личной карточке ученика.
    /// </summary>
    [Serializable]
    public class DtoParentLight
    {
        public string Type { get; set; }
        public string LongFio { get; set; }
    }
}
