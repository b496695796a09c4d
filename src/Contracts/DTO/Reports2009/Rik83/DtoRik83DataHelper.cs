using System;
using System.Collections.Generic;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik83
{
    /// <summary>
    /// Сведения о работнике для отчёта РИК-83 (Rik83DataHelper): ФИО, должность, образование,
    /// квалификация, стаж и профильные предметы, которые можно выбрать.
    /// </summary>
    [Serializable]
    public class DtoRik83DataHelper
    {
        public long WorkerId { get; set; }
        public Fio Fio { get; set; }

        /// <summary>
        /// Название должности.
        /// </summary>
        public string Job { get; set; }

        /// <summary>
        /// Образование текстом.
        /// </summary>
        public string Education { get; set; }

        public WorkerRating Rating { get; set; }

        /// <summary>
        /// Стаж, полных лет.
        /// </summary>
        public int Stazh { get; set; }

        public List<Rik83SubjectTypeEx> AvailableProfileSubjects { get; set; }
    }
}
