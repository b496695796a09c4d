using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Порядок типов оценок по перечню Министерства образования: четверти, триместры, полугодия,
    /// годовая, экзаменационная, итоговая. Прочие типы идут после них в порядке значений перечисления.
    /// </summary>
    public class StandardMarkTypeComparer : IComparer<StandardMarkType>
    {
        private static readonly StandardMarkType[] order =
            {
                StandardMarkType.FirstQuarter,
                StandardMarkType.SecondQuarter,
                StandardMarkType.ThirdQuarter,
                StandardMarkType.FourthQuarter,
                StandardMarkType.FirstTrimestr,
                StandardMarkType.SecondTrimestr,
                StandardMarkType.ThirdTrimestr,
                StandardMarkType.FirstSemestr,
                StandardMarkType.SecondSemestr,
                StandardMarkType.Year,
                StandardMarkType.Exam,
                StandardMarkType.Final
            };

        public int Compare(StandardMarkType x, StandardMarkType y)
        {
            int result = Rank(x).CompareTo(Rank(y));
            return result != 0 ? result : x.CompareTo(y);
        }

        private static int Rank(StandardMarkType type)
        {
            int index = Array.IndexOf(order, type);
            return index < 0 ? order.Length : index;
        }
    }
}
