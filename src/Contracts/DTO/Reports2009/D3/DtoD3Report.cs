using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.Rik76;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D3
{
    /// <summary>
    /// Отчёт Д-3 (вечерние школы): разделы 1 и 2 - таблицы 1 и 2 РИК-76 с добавленными строками
    /// вечерних школ.
    /// </summary>
    [Serializable]
    public class DtoD3Report : DtoReport
    {
        public DtoStudyYear ThisYear { get; set; }
        public List<Rik76Table11Data> Razdel1 { get; set; }
        public List<Rik76Table12Data> Razdel2 { get; set; }
    }
}
