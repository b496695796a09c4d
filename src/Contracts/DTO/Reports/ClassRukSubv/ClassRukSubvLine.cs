using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.ClassRukSubv
{
    /// <summary>
    /// Строка отчета по выплатам за классное руководство: по ячейке на каждый вид учреждения.
    /// Ячейки за пределами строк своего вида не заполняются.
    /// </summary>
    [Serializable]
    public class ClassRukSubvLine
    {
        public ClassRukSubvCell CommonOu { get; set; }
        public ClassRukSubvCell EveningOu { get; set; }
        public ClassRukSubvCell InternatOu { get; set; }
        public ClassRukSubvCell SpecialOu12 { get; set; }
        public ClassRukSubvCell SpecialOu6 { get; set; }
        public ClassRukSubvCell CorrectCenter { get; set; }
    }
}
