using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D12
{
    /// <summary>
    /// Строка отчета Д-12: причина выбытия и число выбывших учеников по ступеням обучения.
    /// </summary>
    [Serializable]
    public class D12Info
    {
        /// <summary>
        /// Reason text.
        /// </summary>
        public string D12_1 { get; set; }
        /// <summary>
        /// Row number, "01" for the total.
        /// </summary>
        public string D12_2 { get; set; }
        /// <summary>
        /// Pupils of grades 1-4.
        /// </summary>
        public int D12_3 { get; set; }
        /// <summary>
        /// Pupils of grades 5-9.
        /// </summary>
        public int D12_4 { get; set; }
        /// <summary>
        /// Pupils of grades 10-12.
        /// </summary>
        public int D12_5 { get; set; }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static D12Info operator +(D12Info a, D12Info b)
        {
            var result = new D12Info
            {
                D12_1 = a.D12_1,
                D12_2 = a.D12_2,
                D12_3 = a.D12_3 + b.D12_3,
                D12_4 = a.D12_4 + b.D12_4,
                D12_5 = a.D12_5 + b.D12_5
            };
            return result;
        }
    }
}
