using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Portal
{
    /// <summary>
    ///     Ученик, найденный по запросу с портала (ФИО и документ).
    /// </summary>
    [Serializable]
    public class DtoRequestedStudent : DtoIdentified
    {
        public Fio Fio { get; set; }
        public DateTime? BirthDate { get; set; }
        public string KiasuoCode { get; set; }
    }
}
