using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    ///     Иностранный язык работника и степень владения им.
    /// </summary>
    [Serializable]
    public class DtoForeignLanguage : DtoIdentified
    {
        public LanguageType Language { get; set; }
        public LanguageKnowledgeType Knowledge { get; set; }
    }
}
