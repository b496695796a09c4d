/*
 * Describes one row of the RIK-83 tables: a caption and 24 integer counters, Col3 through Col26,
 * that the + operator combines column by column. T1, T2 and T3 in Rik83Data are lists of this
 * type.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Rik83
{
    /// <summary>
    /// Строка таблиц отчета РИК-83.
    /// </summary>
    [Serializable]
    public class Rik83Row
    {
        /// <summary>
        /// Title is the row caption; the + operator keeps only the left operand's Title and never
        /// merges captions.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Counters are plain ints that start at 0 on a new row, so an unset column adds nothing to
        /// a sum.
        /// </summary>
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
        public int Col15 { get; set; }
        public int Col16 { get; set; }
        public int Col17 { get; set; }
        public int Col18 { get; set; }
        public int Col19 { get; set; }
        public int Col20 { get; set; }
        public int Col21 { get; set; }
        public int Col22 { get; set; }
        public int Col23 { get; set; }
        public int Col24 { get; set; }
        public int Col25 { get; set; }
        public int Col26 { get; set; }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static Rik83Row operator +(Rik83Row a, Rik83Row b)
        {
            // Builds a fresh row instead of changing either operand, so a + b leaves a and b as
            // they were. Example: a.Col3 = 5 and b.Col3 = 2 give a result with Col3 = 7 and a's
            // Title. Both operands must be non-null, because their members are read directly.
            var result = new Rik83Row
            {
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
                Col14 = a.Col14 + b.Col14,
                Col15 = a.Col15 + b.Col15,
                Col16 = a.Col16 + b.Col16,
                Col17 = a.Col17 + b.Col17,
                Col18 = a.Col18 + b.Col18,
                Col19 = a.Col19 + b.Col19,
                Col20 = a.Col20 + b.Col20,
                Col21 = a.Col21 + b.Col21,
                Col22 = a.Col22 + b.Col22,
                Col23 = a.Col23 + b.Col23,
                Col24 = a.Col24 + b.Col24,
                Col25 = a.Col25 + b.Col25,
                Col26 = a.Col26 + b.Col26
            };
            // Because Title comes from the left side, a + b and b + a have equal counters but may
            // differ in caption.
            return result;
        }
    }
}
