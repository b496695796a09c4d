using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Movement
{
    /// <summary>
    /// Строка таблицы 3 отчета о движении учеников.
    /// </summary>
    [Serializable]
    public class DtoMovementTable3
    {
        public string ClassNumber { get; set; }
        /// <summary>
        /// "Bold" for subtotal rows, empty otherwise.
        /// </summary>
        public string IsSummRow { get; set; }
        public long StudentCountBeginPeriod { get; set; }
        public long StudentCountEndPeriod { get; set; }
        public int StudentIn { get; set; }
        public long StudentOut { get; set; }
        public int StudentExclude { get; set; }
    }
}
