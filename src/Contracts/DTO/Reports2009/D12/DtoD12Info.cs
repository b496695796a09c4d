using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D12
{
    /// <summary>
    /// Строка отчёта Д-12 (выбывшие обучающиеся): номер и код строки, выбывшие из 1-4, 5-9 и
    /// 10-12 классов.
    /// </summary>
    [Serializable]
    public class DtoD12Info
    {
        /// <summary>
        /// Наименование строки (причина выбытия).
        /// </summary>
        public string D12_1 { get; set; }

        /// <summary>
        /// Код строки.
        /// </summary>
        public string D12_2 { get; set; }

        /// <summary>
        /// 1-4 классы.
        /// </summary>
        public int D12_3 { get; set; }

        /// <summary>
        /// 5-9 классы.
        /// </summary>
        public int D12_4 { get; set; }

        /// <summary>
        /// 10-12 классы.
        /// </summary>
        public int D12_5 { get; set; }

        /// <summary>
        /// Adds two rows of the same line for summing reports: the text columns come from the left
        /// row, the counts are added. Returns a new row, so neither operand changes.
        /// </summary>
        public static DtoD12Info operator +(DtoD12Info left, DtoD12Info right)
        {
            return new DtoD12Info
                       {
                           D12_1 = left.D12_1,
                           D12_2 = left.D12_2,
                           D12_3 = left.D12_3 + right.D12_3,
                           D12_4 = left.D12_4 + right.D12_4,
                           D12_5 = left.D12_5 + right.D12_5
                       };
        }
    }
}
