using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.OuPassport
{
    /// <summary>
    /// Паспорт ОУ: общие сведения.
    /// </summary>
    [Serializable]
    public class DtoGeneralData
    {
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string KiasuoCode { get; set; }

        public DtoAddress Address { get; set; }
        public SettlementType? SettlementType { get; set; }

        /// <summary>
        /// ФИО директора; только для показа, обратно в ОУ не переносится.
        /// </summary>
        public Fio DirectorFio { get; set; }

        public Fio EmployeeManager { get; set; }
        public string EmployeeManagerPosition { get; set; }
        public string EGEResponsible { get; set; }
        public string Founders { get; set; }
        public DateTime? FoundingDocDate { get; set; }
        public string FoundingDocNumber { get; set; }
    }
}
