using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Причина выбытия ученика с названием (справочник DX_LEAVING_REASON_TYPE).
    /// </summary>
    [Serializable]
    public class LeavingReasonTypeEx : DtoEnumDictionaryItem<LeavingReasonType>
    {
    }
}
