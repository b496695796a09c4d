using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Statistics
{
    /// <summary>
    ///     Класс с числом учеников и классным руководителем.
    /// </summary>
    [Serializable]
    public class DtoSchoolClassInfo
    {
        /// <summary>
        ///     Параллель числом, например "5"
        /// </summary>
        public string Number { get; set; }
        public string Letter { get; set; }
        public long StudentCount { get; set; }
        public Fio ClassMasterFio { get; set; }
    }
}
