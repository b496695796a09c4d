using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Итоговые отметки, которые ставятся при данном делении учебного года на периоды.
    /// </summary>
    public static class StudyPeriodTypeExtensions
    {
        /// <summary>
        /// The period marks in order, then the year, exam and final marks. MarkTypeDao adds the
        /// examination (зачёт) marks itself.
        /// </summary>
        public static IEnumerable<StandardMarkType> MarkTypes(this StudyPeriodType periodType)
        {
            switch (periodType)
            {
                case StudyPeriodType.Quarter:
                    return new[]
                               {
                                   StandardMarkType.FirstQuarter, StandardMarkType.SecondQuarter,
                                   StandardMarkType.ThirdQuarter, StandardMarkType.FourthQuarter,
                                   StandardMarkType.Year, StandardMarkType.Exam, StandardMarkType.Final
                               };
                case StudyPeriodType.Trimester:
                    return new[]
                               {
                                   StandardMarkType.FirstTrimestr, StandardMarkType.SecondTrimestr,
                                   StandardMarkType.ThirdTrimestr,
                                   StandardMarkType.Year, StandardMarkType.Exam, StandardMarkType.Final
                               };
                case StudyPeriodType.Semester:
                    return new[]
                               {
                                   StandardMarkType.FirstSemestr, StandardMarkType.SecondSemestr,
                                   StandardMarkType.Year, StandardMarkType.Exam, StandardMarkType.Final
                               };
                default:
                    throw new ArgumentOutOfRangeException("periodType");
            }
        }
    }
}
