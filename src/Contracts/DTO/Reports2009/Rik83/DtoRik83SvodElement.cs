using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik83
{
    /// <summary>
    /// Раздел сводного отчёта РИК-83 (городские или сельские учреждения): заголовок и части отчёта.
    /// </summary>
    [Serializable]
    public class DtoRik83SvodElement
    {
        public DtoRik83SvodElement()
        {
        }

        public DtoRik83SvodElement(string title, List<DtoRik83Report> reports)
        {
            Title = title;
            Reports = reports;
        }

        public string Title { get; set; }
        public List<DtoRik83Report> Reports { get; set; }
    }
}
