using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Statistics
{
    /// <summary>
    ///     ОУ с числом учеников.
    /// </summary>
    [Serializable]
    public class DtoOuWithCount : DtoIdentified
    {
        public string KiasuoCode { get; set; }
        public string Name { get; set; }
        public long StudentCount { get; set; }
    }
}
