using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип награды работника с названием (справочник DX_WORKER_AWARD_TYPE).
    /// </summary>
    [Serializable]
    public class WorkerAwardTypeEx : DtoEnumDictionaryItem<WorkerAwardType>
    {
    }
}
