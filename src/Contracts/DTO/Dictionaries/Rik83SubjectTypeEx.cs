using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Предмет формы РИК-83 с названием.
    /// </summary>
    [Serializable]
    public class Rik83SubjectTypeEx : DtoEnumDictionaryItem<Rik83SubjectType>
    {
    }
}
