using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D7
{
    /// <summary>
    /// Строка отчёта Д-7 (языки обучения и изучения): учреждения и обучающиеся по группам классов
    /// 1-4, 5-9 и 10-11(12).
    /// </summary>
    [Serializable]
    public class DtoD7BasicLine
    {
        public DtoD7BasicLine()
        {
        }

        public DtoD7BasicLine(int lineNumber, string name)
        {
            LineNumber = lineNumber;
            Name = name;
        }

        public int LineNumber { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Учреждения с обучением на языке строки (для строк 84-86 — учреждения этой группы).
        /// </summary>
        public long OuByLangLong { get; set; }

        /// <summary>
        /// Обучающиеся 1-4 классов на языке строки.
        /// </summary>
        public long Class14byLangLong { get; set; }

        /// <summary>
        /// Обучающиеся 5-9 классов на языке строки.
        /// </summary>
        public long Class59byLangLong { get; set; }

        /// <summary>
        /// Обучающиеся 10-11(12) классов на языке строки.
        /// </summary>
        public long Class1011byLangLong { get; set; }

        /// <summary>
        /// Учреждения, где язык строки изучается как предмет обучающимися с нерусским родным языком.
        /// </summary>
        public long OuNonRussianLong { get; set; }

        /// <summary>
        /// Обучающиеся 1-4 классов, изучающие родной нерусский язык как предмет.
        /// </summary>
        public long NoRusClass14Long { get; set; }

        /// <summary>
        /// Обучающиеся 5-9 классов, изучающие родной нерусский язык как предмет.
        /// </summary>
        public long NoRusClass59Long { get; set; }

        /// <summary>
        /// Обучающиеся 10-11(12) классов, изучающие родной нерусский язык как предмет.
        /// </summary>
        public long NoRusClass1011Long { get; set; }

        /// <summary>
        /// Adds two rows of the same line when reports are summed. The result is a copy of the left
        /// row (same runtime line type, number and name) with the counts added; neither operand
        /// changes.
        /// </summary>
        public static DtoD7BasicLine operator +(DtoD7BasicLine left, DtoD7BasicLine right)
        {
            var result = (DtoD7BasicLine)left.MemberwiseClone();
            result.OuByLangLong += right.OuByLangLong;
            result.Class14byLangLong += right.Class14byLangLong;
            result.Class59byLangLong += right.Class59byLangLong;
            result.Class1011byLangLong += right.Class1011byLangLong;
            result.OuNonRussianLong += right.OuNonRussianLong;
            result.NoRusClass14Long += right.NoRusClass14Long;
            result.NoRusClass59Long += right.NoRusClass59Long;
            result.NoRusClass1011Long += right.NoRusClass1011Long;
            return result;
        }
    }
}
