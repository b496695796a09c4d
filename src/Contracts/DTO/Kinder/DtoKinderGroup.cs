using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Kinder
{
    /// <summary>
    ///     Группа дошкольников и число детей в ней.
    /// </summary>
    [Serializable]
    public class DtoKinderGroup
    {
        public string NameGroup { get; set; }
        public long KinderCount { get; set; }
    }
}
