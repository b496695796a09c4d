using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Movement
{
    /// <summary>
    /// Строка таблицы 3 отчета о движении учеников: название и диапазон классов.
    /// </summary>
    [Serializable]
    public class ClassNumber
    {
        public ClassNumber(string text, int minNumber, int maxNumber)
        {
            Text = text;
            MinNumber = minNumber;
            MaxNumber = maxNumber;
        }

        public string Text { get; set; }
        public int MinNumber { get; set; }
        public int MaxNumber { get; set; }
    }
}
