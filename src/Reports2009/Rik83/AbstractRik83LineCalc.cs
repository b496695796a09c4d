/*
 * Base for one line of the two-part Rik83 table. Fill creates and labels the line's entries in
 * both part arrays, then calls the subclass's FillData to write the counts into that same slot.
 */
using System.Collections.Generic;
using Contracts.DTO.Reports2009.Rik83;

namespace DB.Reports2009.Rik83
{
    public abstract class AbstractRik83LineCalc
    {
        protected int number;
        public bool NeedVacancy { get; set; }
        public bool KeepCounted { get; set; }
        protected int index;
        protected abstract void FillData(DtoRik83ReportTableLinePart1[] tablePart1,
            DtoRik83ReportTableLinePart2[] tablePart2, IList<Rik83WorkerInfo> workers, IList<Rik83VacancyInfo> vacancy);
        public void Fill(string[] names, DtoRik83ReportTableLinePart1[] tablePart1, DtoRik83ReportTableLinePart2[] tablePart2,
            IList<Rik83WorkerInfo> workers, IList<Rik83VacancyInfo> vacancy)
        {
            // number is one-based and must be at least 1 and within names; FillData reuses index
            // to find its slot.
            index = number - 1;
            string name = names[index];
            // Two-digit label: number 7 becomes "07", and 12 stays "12".
            string numberStr = number.ToString().PadLeft(2, '0');
            tablePart1[index] = new DtoRik83ReportTableLinePart1 { Name = name, Number = numberStr };
            tablePart2[index] = new DtoRik83ReportTableLinePart2 { Name = name, Number = numberStr };
            FillData(tablePart1, tablePart2, workers, vacancy);
        }
    }
}
