using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D6
{
    /// <summary>
    /// Строка таблицы 2 отчёта Д-6: графы 3-8.
    /// </summary>
    [Serializable]
    public class DtoD6TableLine2
    {
        public string Number { get; set; }
        public string Title { get; set; }
        public int Col3 { get; set; }
        public int Col4 { get; set; }
        public int Col5 { get; set; }
        public int Col6 { get; set; }
        public int Col7 { get; set; }
        public int Col8 { get; set; }

        /// <summary>
        /// Adds two rows of the same line when reports are summed: Number and Title come from the
        /// left row, the columns are added. Returns a new row.
        /// </summary>
        public static DtoD6TableLine2 operator +(DtoD6TableLine2 left, DtoD6TableLine2 right)
        {
            return new DtoD6TableLine2
                       {
                           Number = left.Number,
                           Title = left.Title,
                           Col3 = left.Col3 + right.Col3,
                           Col4 = left.Col4 + right.Col4,
                           Col5 = left.Col5 + right.Col5,
                           Col6 = left.Col6 + right.Col6,
                           Col7 = left.Col7 + right.Col7,
                           Col8 = left.Col8 + right.Col8
                       };
        }
    }
}
