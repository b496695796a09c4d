using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Components
{
    /// <summary>
    ///     Специальность по документу о послевузовском образовании, компонент.
    /// </summary>
    [Serializable]
    public class Specialization
    {
    }
}
