using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Rik83
{
    /// <summary>
    /// Число педагогических ставок по характеристикам учреждений для отчета РИК-83.
    /// </summary>
    [Serializable]
    public class Rik83Property
    {
        public int BaseInformaticWorker { get; set; }
        public int AddEducationWorker { get; set; }
        public int LogopedWorker { get; set; }
        public int PsychologWorker { get; set; }
        public int SocyalWorker { get; set; }
    }
}
