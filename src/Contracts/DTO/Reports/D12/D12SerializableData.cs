using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D12
{
    /// <summary>
    /// Данные отчета Д-12 (выбытие учеников).
    /// </summary>
    [Serializable]
    public class D12SerializableData : DtoReport
    {
        public DtoStudyYear ThisYear { get; set; }
        public DtoStudyYear LastYear { get; set; }
        public List<D12Info> Table { get; set; }
    }
}
