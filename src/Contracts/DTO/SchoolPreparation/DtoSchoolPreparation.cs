using System;
using System.Collections.Generic;
using Contracts.DTO.Identified;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.SchoolPreparation
{
    /// <summary>
    ///     Подготовка ОУ к учебному году: предписания, приёмка комиссией и список работ.
    /// </summary>
    [Serializable]
    public class DtoSchoolPreparation : DtoIdentified
    {
        public long OuId { get; set; }
        public DtoStudyYear StudyYear { get; set; }
        public DateTime? DateRecord { get; set; }
        public bool AcceptComission { get; set; }
        public DateTime? DateAccept { get; set; }
        public int OgpnTotal { get; set; }
        public int OgpnDone { get; set; }
        public int RpndTotal { get; set; }
        public int RpndDone { get; set; }
        public List<DtoSchoolPreparationRepair> JobList { get; set; }
    }
}
