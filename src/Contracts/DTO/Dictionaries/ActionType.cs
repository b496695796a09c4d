using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид мероприятия, в котором получено достижение (справочник D_ACTION_TYPE).
    /// </summary>
    [Serializable]
    public class ActionType : BaseDtoDictionaryItem
    {
    }
}
