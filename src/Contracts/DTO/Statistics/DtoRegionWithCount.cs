using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Statistics
{
    /// <summary>
    ///     Район (районный сервер) с числом школ и учеников.
    /// </summary>
    [Serializable]
    public class DtoRegionWithCount : DtoIdentified
    {
        public DtoRegionWithCount(long id, string name, long ouCount, long studentCount) : base(id)
        {
            Name = name;
            OuCount = ouCount;
            StudentCount = studentCount;
        }

        public string Name { get; set; }
        public long OuCount { get; set; }
        public long StudentCount { get; set; }
    }
}
