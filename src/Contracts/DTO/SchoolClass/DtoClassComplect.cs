using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.SchoolClass
{
    /// <summary>
    ///     Класс-комплект: классы одной параллели.
    /// </summary>
    [Serializable]
    public class DtoClassComplect : DtoIdentified
    {
        public long Version { get; set; }
        public string Name { get; set; }
        public ClassType ClassType { get; set; }
        public List<DtoSchoolClass> DtoSchoolClasses { get; set; }
    }
}
