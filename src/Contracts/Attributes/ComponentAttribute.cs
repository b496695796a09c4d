using System;

// ReSharper disable once CheckNamespace
namespace Contracts.Attributes
{
    /// <summary>
    /// Помечает класс, данные которого входят в другой объект как его составная часть.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ComponentAttribute : Attribute
    {
    }
}
