using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Параллель (тип класса) с названием (справочник DX_CLASS_TYPE).
    /// </summary>
    [Serializable]
    public class ClassTypeEx : DtoEnumDictionaryItem<ClassType>
    {
    }
}
