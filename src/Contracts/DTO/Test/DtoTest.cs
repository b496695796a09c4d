using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Test
{
    /// <summary>
    ///     Тестирование (экзамен).
    /// </summary>
    [Serializable]
    public class DtoTest
    {
    }
}
