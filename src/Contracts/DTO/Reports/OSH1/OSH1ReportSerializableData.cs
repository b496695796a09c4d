/*
 * Holds the OSH-1 report of one school, identified by OuId, as a DtoReport: the current and
 * previous study years, report parameters, tables 1 to 17 and the school property lists used
 * beside them. Each member is a plain settable property; nothing here fills or checks them.
 */
using System;
using System.Collections.Generic;
using Contracts.Expressions;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Данные отчета ОШ-1 по одному учреждению.
    /// </summary>
    [Serializable]
    public class OSH1ReportSerializableData : DtoReport
    {
        public DtoStudyYear ThisYear { get; set; }
        public DtoStudyYear LastYear { get; set; }
        public long OuId { get; set; }
        public ReportParameters Parameters { get; set; }
        public IList<OSH1T1Info> T1Data { get; set; }
        public List<OSH1T2Info> T2Data { get; set; }
        /// <summary>
        /// Tables 3 and 7 are single objects rather than row lists.
        /// </summary>
        public OSH1T3Info T3Data { get; set; }
        public List<OSH1T4Info> T4Data { get; set; }
        /// <summary>
        /// T4EnhData and T5EnhInfo sit as single objects beside the row lists of tables 4 and 5.
        /// </summary>
        public OSH1T4EnhInfo T4EnhData { get; set; }
        public List<OSH1T5Info> T5Data { get; set; }
        public OSH1T5EnhInfo T5EnhInfo { get; set; }
        public IList<OSH1T6Info> T6Data { get; set; }
        public OSH1T7Info T7Data { get; set; }
        public IList<OSH1T15Info> T15Data { get; set; }
        public List<OSH1T16Info> T16Data { get; set; }
        public List<OSH1T17Info> T17Data { get; set; }
        /// <summary>
        /// School property lists are kept per table number, in two row types: Osh1DtoOuProperty and
        /// Osh1DtoOuProperty2.
        /// </summary>
        public List<Osh1DtoOuProperty> OuCharsT3 { get; set; }
        public List<Osh1DtoOuProperty> OuCharsT4 { get; set; }
        public List<Osh1DtoOuProperty> OuCharsT6 { get; set; }
        public List<Osh1DtoOuProperty2> OuCharsT8 { get; set; }
        public List<Osh1DtoOuProperty> OuCharsT9 { get; set; }
        public List<Osh1DtoOuProperty2> OuCharsT10 { get; set; }
        public List<Osh1DtoOuProperty2> OuCharsT12 { get; set; }
        public IList<Osh1DtoOuProperty2> OuCharsT13 { get; set; }
        /// <summary>
        /// Table 14 uses its own row type, OSH1T14Info.
        /// </summary>
        public IList<OSH1T14Info> OuCharsT14 { get; set; }
        public List<Osh1DtoOuProperty> OuCharsT16 { get; set; }
        public OSH1HasSelfGovernment SelfGovernment { get; set; }
    }
}
