// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Стандартный вид отметки (MarkType.StandardMark, справочник StandardMarkTypeEx). MarkTypeDao
    /// binds the values as bytes, so they must fit in a byte. Reports name the periods in two
    /// ways (FirstQuarter/Quarter1, ...); those names are aliases.
    /// </summary>
    public enum StandardMarkType
    {
        /// <summary>Нестандартная отметка (не итоговая).</summary>
        None,
        NonStandard = None,

        FirstQuarter,
        Quarter1 = FirstQuarter,

        SecondQuarter,
        Quarter2 = SecondQuarter,

        ThirdQuarter,
        Quarter3 = ThirdQuarter,

        FourthQuarter,
        Quarter4 = FourthQuarter,

        FirstTrimestr,
        Trimestr1 = FirstTrimestr,

        SecondTrimestr,
        Trimestr2 = SecondTrimestr,

        ThirdTrimestr,
        Trimestr3 = ThirdTrimestr,

        FirstSemestr,
        Semester1 = FirstSemestr,

        SecondSemestr,
        Semester2 = SecondSemestr,

        /// <summary>Годовая отметка.</summary>
        Year,
        YearMark = Year,

        /// <summary>Экзаменационная отметка.</summary>
        Exam,

        /// <summary>Итоговая отметка.</summary>
        Final,

        /// <summary>Экзамен: зачтено.</summary>
        ExaminationAcceptedMark,

        /// <summary>Экзамен: не зачтено.</summary>
        ExaminationNotAcceptedMark,

        /// <summary>Экзамен: неявка.</summary>
        ExaminationAbsenceMark
    }
}
