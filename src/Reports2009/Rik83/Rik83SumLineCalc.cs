using Contracts.DTO.Reports2009.Rik83;
using Contracts.Utils;

namespace DB.Reports2009.Rik83
{
    /// <summary>
    /// Вычисление суммарной для двух строк строки.
    /// </summary>
    public class Rik83SumLineCalc : AbstractRik83LineCalc
    {
        /// <summary>
        /// Номер начальной строки.
        /// </summary>
        private readonly int begin;

        /// <summary>
        /// Номер конечной строки.
        /// </summary>
        private readonly int end;

        /// <summary>
        /// Sums table rows begin through end, inclusive, into the row this calculator fills. Row
        /// numbers are 1-based, and end must be strictly greater than begin, so at least two rows
        /// are summed.
        /// </summary>
        public Rik83SumLineCalc(int number, int begin, int end)
        {
            KAssert.IsTrue(begin > 0);
            KAssert.IsTrue(end > 0);
            KAssert.IsTrue(end > begin);

            this.begin = begin;
            this.end = end;
            this.number = number;
        }

        /// <summary>
        /// Номера строк для суммирования.
        /// </summary>
        private readonly int[] lines;

        /// <summary>
        /// Sums an arbitrary, possibly non-contiguous set of 1-based row numbers. An empty array
        /// passes the check and adds nothing.
        /// </summary>
        public Rik83SumLineCalc(int number, params int[] lines)
        {
            KAssert.IsNotNull(lines);

            this.number = number;
            this.lines = lines;
        }

        /// <summary>
        /// Заполнить данные в строке.
        /// При вычислении использовать строки <see cref="begin"/> и <see cref="end"/>.
        /// </summary>
        /// <param name="tablePart1">1 часть строки отчета.</param>
        /// <param name="tablePart2">2 часть строки отчета.</param>
        /// <param name="workers">Все работники образовательных учреждений.</param>
        /// <param name="vacancy">Все вакансии образовательных учреждений.</param>
        protected override void FillData(
            DtoRik83ReportTableLinePart1[] tablePart1, 
            DtoRik83ReportTableLinePart2[] tablePart2, 
            System.Collections.Generic.IList<Rik83WorkerInfo> workers,
            System.Collections.Generic.IList<Rik83VacancyInfo> vacancy)
        {
            // A null lines field marks the begin/end constructor. The range constructor leaves it
            // unset, and the list constructor leaves begin and end at zero.
            if (lines == null)
            {
                // Row numbers are 1-based and the arrays are 0-based, so row i is at i - 1. For
                // example, begin 3 and end 5 adds elements 2, 3 and 4.
                for (var i = begin; i <= end; ++i)
                {
                    tablePart1[index].Add(tablePart1[i - 1]);
                    tablePart2[index].Add(tablePart2[i - 1]);
                }
            }
            else
            {
                foreach (var i in lines)
                {
                    tablePart1[index].Add(tablePart1[i - 1]);
                    tablePart2[index].Add(tablePart2[i - 1]);    
                }
            }

            // When vacancies are not needed, -1 replaces the summed value.
            if(!NeedVacancy)

            {
                tablePart1[index].Vacancy = -1;
            }
        }
    }
}
