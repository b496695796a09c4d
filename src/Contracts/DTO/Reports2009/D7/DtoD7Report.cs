using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D7
{
    /// <summary>
    /// Отчёт Д-7 (2009): строки по языкам обучения, упорядоченные по номеру строки.
    /// </summary>
    [Serializable]
    public class DtoD7Report : DtoReport
    {
        public DtoStudyYear StudyYear { get; set; }
        public List<DtoD7BasicLine> Lines { get; set; }
    }
}
