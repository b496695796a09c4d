using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Степень владения иностранным языком (справочник D_LANGUAGE_KNOWLEDGE_TYPE).
    /// </summary>
    [Serializable]
    public class LanguageKnowledgeType : BaseDtoDictionaryItem
    {
    }
}
