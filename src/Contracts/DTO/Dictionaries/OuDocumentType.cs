using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип документа ОУ (справочник D_OU_DOCUMENT_TYPE).
    /// </summary>
    [Serializable]
    public class OuDocumentType : BaseDtoDictionaryItem
    {
    }
}
