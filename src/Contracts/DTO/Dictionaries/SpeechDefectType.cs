using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Нарушение речи (справочник D_SPEECH_DEFECT_TYPE).
    /// </summary>
    [Serializable]
    public class SpeechDefectType : BaseDtoDictionaryItem
    {
    }
}
