using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D6
{
    /// <summary>
    /// Строка таблиц 1, 3 и 4 отчёта Д-6: графы 3-14.
    /// </summary>
    [Serializable]
    public class DtoD6TableLine1
    {
        public string Number { get; set; }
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
        /// Adds two rows of the same line when reports are summed: Number and Title come from the
        /// left row, the columns are added. Returns a new row.
        /// </summary>
        public static DtoD6TableLine1 operator +(DtoD6TableLine1 left, DtoD6TableLine1 right)
        {
            return new DtoD6TableLine1
                       {
                           Number = left.Number,
                           Title = left.Title,
                           Col3 = left.Col3 + right.Col3,
                           Col4 = left.Col4 + right.Col4,
                           Col5 = left.Col5 + right.Col5,
                           Col6 = left.Col6 + right.Col6,
                           Col7 = left.Col7 + right.Col7,
                           Col8 = left.Col8 + right.Col8,
                           Col9 = left.Col9 + right.Col9,
                           Col10 = left.Col10 + right.Col10,
                           Col11 = left.Col11 + right.Col11,
                           Col12 = left.Col12 + right.Col12,
                           Col13 = left.Col13 + right.Col13,
                           Col14 = left.Col14 + right.Col14
                       };
        }
    }
}
