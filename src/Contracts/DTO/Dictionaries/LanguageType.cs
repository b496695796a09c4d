using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Язык: родной язык ученика, язык обучения класса, иностранный язык работника
    /// (справочник DS_LANGUAGE_TYPE).
    /// </summary>
    [Serializable]
    public class LanguageType : BaseDtoDictionaryItem
    {
        /// <summary>
        /// Номер строки языка в отчёте Д-7; -1 — у языка нет своей строки.
        /// </summary>
        public virtual int D7ReportCode { get; set; }

        /// <summary>
        /// Иностранный язык; false — язык народов России.
        /// </summary>
        public virtual bool IsForeign { get; set; }
    }
}
