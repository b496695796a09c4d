using System;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports2009.Rik83;

namespace DB.Reports2009.Rik83
{
    /// <summary>
    /// Информация о предмете.
    /// </summary>
    public class Rik83SubjectInfo
    {
        /// <summary>
        /// Внутренний идентификатор предмета.
        /// </summary>
        public long SubjectInnerId { get; set; }

        /// <summary>
        /// Текст, для отображения в отчете.
        /// </summary>
        public String Text { get; set; }

        /// <summary>
        /// Определение группы предметов, к кторой относится предмет.
        /// </summary>
        public GroupSubject GroupSubject { get; set; }

        /// <summary>
        /// Часов предмета в классе.
        /// </summary>
        public double Hours { get; set; }

        /// <summary>
        /// С какого класса ведется предмет.
        /// </summary>
        public ClassType MinClass { get; set; }
    }
}
