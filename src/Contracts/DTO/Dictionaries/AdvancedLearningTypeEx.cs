using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Профиль углублённого обучения с названием (справочник DX_ADVANCED_LEARNING_TYPE).
    /// </summary>
    [Serializable]
    public class AdvancedLearningTypeEx : DtoEnumDictionaryItem<AdvancedLearningType>
    {
    }
}
