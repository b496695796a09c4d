using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Ученик в приказе, на дату приказа.
    /// </summary>
    [Serializable]
    public class DtoOrderStudent : DtoIdentified
    {
        public Fio Fio { get; set; }
        public long? SchoolClassId { get; set; }
        /// <summary>
        ///     Класс ученика на дату приказа
        /// </summary>
        public string SchoolClass { get; set; }
    }
}
