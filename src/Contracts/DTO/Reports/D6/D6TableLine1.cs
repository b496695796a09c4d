using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D6
{
    /// <summary>
    /// Строка таблиц 1, 3 и 4 отчета Д-6.
    /// </summary>
    [Serializable]
    public class D6TableLine1
    {
        public int Number { get; set; }
        public string Title { get; set; }
        public int Col3 { get; set; }
        public int Col4 { get; set; }
        public int Col5 { get; set; }
        public int Col6 { get; set; }
        public int Col7 { get; set; }
        public int Col8 { get; set; }
        public int Col9 { get; set; }
        public int Col10 { get; set; }
        public int Col11 { get; set; }
        public int Col12 { get; set; }
        public int Col13 { get; set; }
        public int Col14 { get; set; }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static D6TableLine1 operator +(D6TableLine1 a, D6TableLine1 b)
        {
            var result = new D6TableLine1
            {
                Number = a.Number,
                Title = a.Title,
                Col3 = a.Col3 + b.Col3,
                Col4 = a.Col4 + b.Col4,
                Col5 = a.Col5 + b.Col5,
                Col6 = a.Col6 + b.Col6,
                Col7 = a.Col7 + b.Col7,
                Col8 = a.Col8 + b.Col8,
                Col9 = a.Col9 + b.Col9,
                Col10 = a.Col10 + b.Col10,
                Col11 = a.Col11 + b.Col11,
                Col12 = a.Col12 + b.Col12,
                Col13 = a.Col13 + b.Col13,
                Col14 = a.Col14 + b.Col14
            };
            return result;
        }
    }
}
