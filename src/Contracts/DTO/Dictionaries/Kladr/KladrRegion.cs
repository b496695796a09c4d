using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries.Kladr
{
    /// <summary>
    /// Регион КЛАДР.
    /// </summary>
    [Serializable]
    public class KladrRegion : Kladr
    {
    }
}
