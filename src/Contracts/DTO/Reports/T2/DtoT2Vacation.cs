using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.T2
{
    /// <summary>
    /// Отпуск в личной карточке работника (форма Т-2).
    /// </summary>
    [Serializable]
    public class DtoT2Vacation
    {
        public string Type { get; set; }
        public Period WorkPeriod { get; set; }
        public int Length { get; set; }
        public Period Period { get; set; }
    }
}
