using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    ///     Профессия работника.
    /// </summary>
    [Serializable]
    public class DtoOccupation : DtoIdentified
    {
        public OccupationType OccupationType { get; set; }
        /// <summary>
        ///     Основная профессия
        /// </summary>
        public bool IsMain { get; set; }
    }
}
