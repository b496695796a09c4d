using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D6
{
    /// <summary>
    /// Строка таблицы 2 отчета Д-6.
    /// </summary>
    [Serializable]
    public class D6TableLine2
    {
        public int Number { get; set; }
        public string Title { get; set; }
        public int Col3 { get; set; }
        public int Col4 { get; set; }
        public int Col5 { get; set; }
        public int Col6 { get; set; }
        public int Col7 { get; set; }
        public int Col8 { get; set; }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static D6TableLine2 operator +(D6TableLine2 a, D6TableLine2 b)
        {
            var result = new D6TableLine2
            {
                Number = a.Number,
                Title = a.Title,
                Col3 = a.Col3 + b.Col3,
                Col4 = a.Col4 + b.Col4,
                Col5 = a.Col5 + b.Col5,
                Col6 = a.Col6 + b.Col6,
                Col7 = a.Col7 + b.Col7,
                Col8 = a.Col8 + b.Col8
            };
            return result;
        }
    }
}
