using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D6
{
    /// <summary>
    /// Отчёт Д-6 (2009): распределение учреждений по числу классов, учителей и обучающихся.
    /// </summary>
    [Serializable]
    public class DtoD6Report : DtoReport
    {
        public DtoStudyYear StudyYear { get; set; }

        /// <summary>
        /// Данные по учреждениям, вошедшим в отчёт.
        /// </summary>
        public List<DtoD6Info> InfoList { get; set; }

        public List<DtoD6TableLine1> Table1 { get; set; }
        public List<DtoD6TableLine2> Table2 { get; set; }
        public List<DtoD6TableLine1> Table31 { get; set; }
        public List<DtoD6TableLine1> Table32 { get; set; }
        public List<DtoD6TableLine1> Table33 { get; set; }
        public List<DtoD6Table3Spravka> Table3Spravka { get; set; }
        public List<DtoD6TableLine1> Table41 { get; set; }
        public List<DtoD6TableLine1> Table42 { get; set; }
        public List<DtoD6TableLine1> Table43 { get; set; }

        /// <summary>
        /// Число классов и классов-комплектов с наполняемостью менее 15 человек.
        /// </summary>
        public long ClassComplectLess15 { get; set; }

        /// <summary>
        /// Начальные школы с 5-7 учителями.
        /// </summary>
        public int AddPar07 { get; set; }

        /// <summary>
        /// Начальные школы с 8-9 учителями.
        /// </summary>
        public int AddPar08 { get; set; }

        /// <summary>
        /// Начальные школы с 10 и более учителями.
        /// </summary>
        public int AddPar09 { get; set; }
    }
}
