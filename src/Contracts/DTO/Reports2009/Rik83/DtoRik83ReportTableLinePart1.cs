using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik83
{
    /// <summary>
    /// Строка отчёта РИК-83, часть 1: работники по должности - всего, женщины, вакансии (-1 - графа
    /// не заполняется), полная и неполная ставка, квалификационные категории, совместители.
    /// </summary>
    [Serializable]
    public class DtoRik83ReportTableLinePart1
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public int Total { get; set; }
        public int Vacancy { get; set; }
        public int Woman { get; set; }
        public int PartJob { get; set; }
        public int FullJob { get; set; }
        public int HasInnerSecondary { get; set; }
        public int QualificationTop { get; set; }
        public int Qualification1 { get; set; }
        public int Qualification2 { get; set; }
        public int QualificationNo { get; set; }
        public int SecondaryTotal { get; set; }
        public int SecondaryWoman { get; set; }

        /// <summary>
        /// Adds the counts of line to this line (summary lines). Vacancy -1 means "not applicable":
        /// such a value adds nothing, and a -1 here is replaced by the first real value added.
        /// </summary>
        public void Add(DtoRik83ReportTableLinePart1 line)
        {
            Total += line.Total;
            if (line.Vacancy >= 0)
            {
                Vacancy = Math.Max(Vacancy, 0) + line.Vacancy;
            }
            Woman += line.Woman;
            PartJob += line.PartJob;
            FullJob += line.FullJob;
            HasInnerSecondary += line.HasInnerSecondary;
            QualificationTop += line.QualificationTop;
            Qualification1 += line.Qualification1;
            Qualification2 += line.Qualification2;
            QualificationNo += line.QualificationNo;
            SecondaryTotal += line.SecondaryTotal;
            SecondaryWoman += line.SecondaryWoman;
        }
    }
}
