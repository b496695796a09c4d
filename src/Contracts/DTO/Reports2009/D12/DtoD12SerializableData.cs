using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D12
{
    /// <summary>
    /// Отчёт Д-12 (2009): выбывшие обучающиеся между началом прошлого и текущего учебного года.
    /// </summary>
    [Serializable]
    public class DtoD12SerializableData : DtoReport
    {
        public DtoStudyYear ThisYear { get; set; }
        public DtoStudyYear LastYear { get; set; }
        public List<DtoD12Info> Table { get; set; }
    }
}
