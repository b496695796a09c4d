/*
 * Holds table 4 of the СВ-1 report as plain integer counters: certificates by kind, medals, and
 * pupils counted under each Finished column. It has no logic, so the report builder sets each
 * counter. When there is no previous study year, the report leaves this table empty.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1
{
    /// <summary>
    /// Таблица 4 отчета СВ-1: выпуск и выбытие учеников за прошлый учебный год.
    /// </summary>
    [Serializable]
    public class Sv1Table4
    {
        /// <summary>
        /// Each counter starts at zero, the int default, so a table with no data reads as all
        /// zeros.
        /// </summary>
        public int BasicAttestat { get; set; }
        public int ExternBasicAttestat { get; set; }
        public int FullAttestat { get; set; }
        public int ExternFullAttestat { get; set; }
        public int NoAttestat { get; set; }
        public int GoldenMedal { get; set; }
        public int SilverMedal { get; set; }
        public int Finished45 { get; set; }
        public int Finished6 { get; set; }
        public int Finished7 { get; set; }
        public int Finished8 { get; set; }
        public int Finished9 { get; set; }
        public int Finished10 { get; set; }
        public int Finished11 { get; set; }
        public int Finished12 { get; set; }
        public int Finished13 { get; set; }
        public int Finished14 { get; set; }
        public int Finished15 { get; set; }
        public int Finished16 { get; set; }
    }
}
