/*
 * Describes a job position by its display name, its job group and its post, with the Id inherited
 * from DtoIdentified.
 */
using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Должность.
    /// </summary>
    [Serializable]
    public class DtoJob : DtoIdentified
    {
        public string PositionName { get; set; }
        public JobGroupType JobGroup { get; set; }
        public JobPost JobPost { get; set; }
    }
}
