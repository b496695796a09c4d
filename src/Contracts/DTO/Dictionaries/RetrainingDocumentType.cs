using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип документа о переподготовке (справочник D_RETRAINING_DOCUMENT_TYPE).
    /// </summary>
    [Serializable]
    public class RetrainingDocumentType : BaseDtoDictionaryItem
    {
    }
}
