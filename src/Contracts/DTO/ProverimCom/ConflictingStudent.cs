using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.ProverimCom
{
    /// <summary>
    ///     Ученик из выгрузки, которого нужно найти в базе.
    /// </summary>
    [Serializable]
    public class ConflictingStudent
    {
        public StudentVariant Student { get; set; }
    }
}
