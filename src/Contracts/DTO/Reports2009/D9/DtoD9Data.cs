using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;
using Contracts.Services;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D9
{
    /// <summary>
    /// Отчёт Д-9 (2009, специальные (коррекционные) учреждения и классы): таблицы 1, 1а и 2 и
    /// сведения о незрячих и слабовидящих и об учреждениях медико-социальной помощи.
    /// </summary>
    [Serializable]
    public class DtoD9Data : DtoReport
    {
        public DtoStudyYear StudyYear { get; set; }
        public string ReporterName { get; set; }

        /// <summary>
        /// Таблицы 1, 1а и 2 в этом порядке.
        /// </summary>
        public List<ReportTable> Tables { get; set; }

        /// <summary>
        /// Таблица 1 (Tables[0]).
        /// </summary>
        public ReportTable Table1
        {
            get { return Tables[0]; }
        }

        /// <summary>
        /// Таблица 1а (Tables[1]).
        /// </summary>
        public ReportTable Table1A
        {
            get { return Tables[1]; }
        }

        /// <summary>
        /// Слабовидящие, обучающиеся в учреждениях для незрячих детей.
        /// </summary>
        public long partiallyBlindInBlindSchools { get; set; }

        /// <summary>
        /// Незрячие, обучающиеся в учреждениях для слабовидящих детей.
        /// </summary>
        public long blindInPartiallyBlindSchools { get; set; }

        /// <summary>
        /// Учреждения для детей, нуждающихся в психолого-педагогической и медико-социальной помощи.
        /// </summary>
        public int OuMedicalHelp { get; set; }

        /// <summary>
        /// Классы этих учреждений.
        /// </summary>
        public int ClassesMedicalHelp { get; set; }

        /// <summary>
        /// Обучающиеся этих учреждений.
        /// </summary>
        public long StudentsMedicalHelp { get; set; }
    }
}
