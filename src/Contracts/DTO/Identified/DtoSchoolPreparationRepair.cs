using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Identified
{
    /// <summary>
    ///     Вид работ по подготовке ОУ к учебному году; суммы в тысячах рублей.
    /// </summary>
    [Serializable]
    public class DtoSchoolPreparationRepair : DtoIdentified
    {
        public SchoolPreparationName SchoolPreparationName { get; set; }
        public string SchoolPreparationType { get; set; }
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
        public double MuoFinance { get; set; }
        public double RegionFinance { get; set; }
        public double OtherFinance { get; set; }
        public double TotalSpent { get; set; }
    }
}
