using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Реквизит ОУ (читается через IUpdateDao).
    /// </summary>
    [Serializable]
    public class OuRequisite
    {
    }
}
