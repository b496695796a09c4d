using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид итоговой оценки (четверть, полугодие, год...) с названием (справочник DX_STANDARD_MARK_TYPE).
    /// </summary>
    [Serializable]
    public class StandardMarkTypeEx : DtoEnumDictionaryItem<StandardMarkType>
    {
        public virtual string ShortText { get; set; }
    }
}
