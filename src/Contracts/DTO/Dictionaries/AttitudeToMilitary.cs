using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Отношение к воинской обязанности (справочник D_ATTITUDE_TO_MILITARY).
    /// </summary>
    [Serializable]
    public class AttitudeToMilitary : BaseDtoDictionaryItem
    {
    }
}
