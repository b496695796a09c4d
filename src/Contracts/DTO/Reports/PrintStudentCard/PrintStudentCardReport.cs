using System;
using System.Collections.Generic;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.PrintStudentCard
{
    /// <summary>
    /// Личная карточка ученика.
    /// </summary>
    [Serializable]
    public class PrintStudentCardReport
    {
        public Fio Fio { get; set; }
        public string Sex { get; set; }
        public string BirthDate { get; set; }
        public DtoDocument BirthCertificate { get; set; }
        public string LkNumber { get; set; }
        public string OuName { get; set; }
        public string OuAddress { get; set; }
        public string ClassText { get; set; }
        public string ClassInDate { get; set; }
        public string OutInfo { get; set; }
        public List<string> Addresses { get; set; }
        public List<DtoParentLight> Parents { get; set; }
        public List<DtoAward> Awards { get; set; }
        public IList<DtoFacultativ> Facultativs { get; set; }
        /// <summary>
        /// Titles of the 12 study-year columns of the mark table; unused columns stay null.
        /// </summary>
        public string[] TabelTitles { get; set; }
        public List<DtoStudentCardMark> Marks { get; set; }
        public List<DtoStudentCardMark> Absence { get; set; }
    }
}
