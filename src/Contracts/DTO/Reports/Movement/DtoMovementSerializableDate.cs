/*
 * Gathers a movement report for one Period: tables 1 and 2 as lists of DtoMovement rows and table
 * 3 in seven arrays. It does not derive from DtoReport, so it carries no report type or errors.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Movement
{
    /// <summary>
    /// Отчет о движении учеников за период.
    /// </summary>
    [Serializable]
    public class DtoMovementSerializableDate
    {
        public Period Period { get; set; }
        public IList<DtoMovement> Table1 { get; set; }
        public IList<DtoMovement> Table2 { get; set; }
        /// <summary>
        /// Arrays rather than lists, so each part's row count is fixed once it is created.
        /// </summary>
        public DtoMovementTable3[] Table3_1 { get; set; }
        public DtoMovementTable3[] Table3_2 { get; set; }
        public DtoMovementTable3[] Table3_3 { get; set; }
        public DtoMovementTable3[] Table3_4 { get; set; }
        public DtoMovementTable3[] Table3_5 { get; set; }
        public DtoMovementTable3[] Table3_6 { get; set; }
        public DtoMovementTable3[] Table3_7 { get; set; }
    }
}
