using System;
using System.Collections.Generic;
using Contracts.Services;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D9
{
    /// <summary>
    /// Данные отчета Д-9 (специальные (коррекционные) учреждения и классы).
    /// </summary>
    [Serializable]
    public class D9Data : DtoReport
    {
        public DtoStudyYear StudyYear { get; set; }
        public string ReporterName { get; set; }
        /// <summary>
        /// Three tables in this order: 1, 1a and 2.
        /// </summary>
        public List<ReportTable> Tables { get; set; }
        /// <summary>
        /// Pupils of classes for the partially blind in schools for the blind.
        /// </summary>
        public long partiallyBlindInBlindSchools { get; set; }
        /// <summary>
        /// Pupils of classes for the blind in schools for the partially blind.
        /// </summary>
        public long blindInPartiallyBlindSchools { get; set; }

        public ReportTable Table1
        {
            get { return Tables[0]; }
        }

        public ReportTable Table1A
        {
            get { return Tables[1]; }
        }

        public ReportTable Table2
        {
            get { return Tables[2]; }
        }
    }
}
