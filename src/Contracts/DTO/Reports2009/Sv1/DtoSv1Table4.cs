/*
 * Holds the counts for table 4 of the СВ-1 report as plain integer properties with no logic. The
 * class has no constructor of its own, so each count starts at zero until whoever builds the
 * report sets it.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Таблица 4 отчёта СВ-1 (итоги прошлого учебного года): окончившие по классам (4 и 5 вместе),
    /// аттестаты, допущенные к экзаменам и ЕГЭ.
    /// </summary>
    [Serializable]
    public class DtoSv1Table4
    {
        /// <summary>
        /// Classes 4 and 5 share this one count, while each of classes 6 through 16 has its own
        /// property below.
        /// </summary>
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
        /// <summary>
        /// The attestat counts and the extern attestat counts are separate properties, each set on
        /// its own.
        /// </summary>
        public int BasicAttestat { get; set; }
        public int FullAttestat { get; set; }
        public int NoAttestat { get; set; }
        public int ExternBasicAttestat { get; set; }
        public int ExternFullAttestat { get; set; }
        public int ExamGrantedTotal { get; set; }
        public int EgeTotal { get; set; }
        /// <summary>
        /// Each ЕГЭ subject pairs a count with a Passed count. The two are set independently of
        /// each other and of EgeTotal.
        /// </summary>
        public int EgeRussian { get; set; }
        public int EgeRussianPassed { get; set; }
        public int EgeMath { get; set; }
        public int EgeMathPassed { get; set; }
    }
}
