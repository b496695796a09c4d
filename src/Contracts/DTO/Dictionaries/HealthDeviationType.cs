using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Отклонение в здоровье (справочник D_HEALTH_DEVIATION_TYPE).
    /// </summary>
    [Serializable]
    public class HealthDeviationType : BaseDtoDictionaryItem
    {
        /// <summary>
        /// Text of the entry for disabled children taught at home; the reports compare
        /// Deviation.Health.Text with it, so it must match the row of the dictionary exactly.
        /// </summary>
        public const string HomeLearningInvalid = "Инвалид, обучающийся на дому";
    }
}
