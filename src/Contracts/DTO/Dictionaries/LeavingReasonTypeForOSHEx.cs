using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Причина выбытия для отчёта ОШ-1 с названием (справочник DX_OSH_LEAVING_REASON).
    /// </summary>
    [Serializable]
    public class LeavingReasonTypeForOSHEx : DtoEnumDictionaryItem<LeavingReasonTypeForOSH>
    {
    }
}
