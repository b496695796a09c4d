using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkersPad
{
    /// <summary>
    /// Строка списка сотрудников на информационной панели.
    /// </summary>
    [Serializable]
    public class DtoWorkerGridItem : DtoIdentified
    {
        public Fio Fio { get; set; }
        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// Табельный номер.
        /// </summary>
        public string RegistryNumber { get; set; }
    }
}
