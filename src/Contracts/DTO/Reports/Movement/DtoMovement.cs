/*
 * Holds one row of movement tables 1 and 2 as plain settable properties: a reason and a place,
 * then pupil counts for each class from 1 to 12 and for class ranges.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Movement
{
    /// <summary>
    /// Строка таблиц 1 и 2 отчета о движении учеников: число выбывших или прибывших по классам.
    /// </summary>
    [Serializable]
    public class DtoMovement
    {
        public string Reason { get; set; }
        public string Place { get; set; }
        public int StudentCountClass1 { get; set; }
        public int StudentCountClass2 { get; set; }
        public int StudentCountClass3 { get; set; }
        public int StudentCountClass4 { get; set; }
        public int StudentCountClass5 { get; set; }
        public int StudentCountClass6 { get; set; }
        public int StudentCountClass7 { get; set; }
        public int StudentCountClass8 { get; set; }
        public int StudentCountClass9 { get; set; }
        public int StudentCountClass10 { get; set; }
        public int StudentCountClass11 { get; set; }
        public int StudentCountClass12 { get; set; }
        /// <summary>
        /// The range counts 1-4, 5-9, 10-12 and 1-12 are stored values; nothing here sums them from
        /// the single-class counts, so whoever fills the row must keep them consistent.
        /// </summary>
        public int StudentCountClass1_4 { get; set; }
        public int StudentCountClass5_9 { get; set; }
        public int StudentCountClass10_12 { get; set; }
        public int StudentCountClass1_12 { get; set; }
    }
}
