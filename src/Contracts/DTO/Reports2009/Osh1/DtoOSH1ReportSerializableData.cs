/*
 * Holds a serializable OSH-1 report of one institution: its id, this and last study year, the
 * report date as text, header parameters, one row list per report section, and institution
 * characteristics grouped by section. Several lists reuse the single-value row type DtoOSH1T2Info,
 * whose value can be a number or text.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.OSH1;
using Contracts.Expressions;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Отчёт ОШ-1 (2009) одного учреждения: разделы 1-18 и характеристики учреждения по папкам.
    /// </summary>
    [Serializable]
    public class DtoOSH1ReportSerializableData : DtoReport
    {
        public long OuId { get; set; }
        public DtoStudyYear ThisYear { get; set; }
        public DtoStudyYear LastYear { get; set; }

        /// <summary>
        /// Дата отчёта текстом.
        /// </summary>
        public string ReportDate { get; set; }

        /// <summary>
        /// Реквизиты учреждения для шапки отчёта.
        /// </summary>
        public ReportParameters Parameters { get; set; }

        public IList<DtoOSH1T1Info> T1Data { get; set; }
        public IList<DtoOSH1T2Info> T2Data { get; set; }
        /// <summary>
        /// T2DataPart2, T3Data, T4DataPart2 and SelfGovernment use the single-value row type, so
        /// each row may carry its value as a number or as text.
        /// </summary>
        public IList<DtoOSH1T2Info> T2DataPart2 { get; set; }
        public IList<DtoOSH1T2Info> T3Data { get; set; }
        /// <summary>
        /// Section 4 rows have columns 3-13 per grade level, unlike the single-value rows of its
        /// second part.
        /// </summary>
        public IList<DtoOSH1T4Info> T4Data { get; set; }
        public IList<DtoOSH1T2Info> T4DataPart2 { get; set; }
        public IList<DtoOSH1T5Info> T5Data { get; set; }
        public DtoOSH1T5EnhInfo T5EnhInfo { get; set; }
        public IList<DtoOSH1T6Info> T6Data { get; set; }
        public DtoOSH1T7Info T7Data { get; set; }
        public IList<DtoOSH1T15Info> T15Data { get; set; }
        public IList<DtoOSH1T16Info> T16Data { get; set; }
        public IList<DtoOSH1T17Info> T17Data { get; set; }
        public IList<DtoOsh1T18Info> T18Data { get; set; }

        /// <summary>
        /// Орган самоуправления и попечительский совет (да/нет).
        /// </summary>
        public IList<DtoOSH1T2Info> SelfGovernment { get; set; }

        public IList<Osh1_2009_DtoOuProperty> OuCharsT3 { get; set; }
        public IList<Osh1_2009_DtoOuProperty> OuCharsT4 { get; set; }
        public IList<Osh1_2009_DtoOuProperty> OuCharsT6 { get; set; }
        public IList<Osh1_2009_DtoOuProperty> OuCharsT8 { get; set; }
        public IList<Osh1_2009_DtoOuProperty> OuCharsT9 { get; set; }
        /// <summary>
        /// Characteristics for sections 10, 12 and 13 use the value-and-name pair type, which keeps
        /// the value as text.
        /// </summary>
        public IList<Osh1_2009_DtoOuProperty2> OuCharsT10 { get; set; }
        public IList<Osh1_2009_DtoOuProperty2> OuCharsT12 { get; set; }
        public IList<Osh1_2009_DtoOuProperty2> OuCharsT13 { get; set; }
        /// <summary>
        /// Section 14 characteristics use their own row type of six text columns instead of a
        /// characteristic type.
        /// </summary>
        public IList<DtoOSH1T14Info> OuCharsT14 { get; set; }
        public IList<Osh1_2009_DtoOuProperty> OuCharsT16 { get; set; }
    }
}
