using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Решение педагогического совета.
    /// </summary>
    [Serializable]
    public class DtoCouncilDecision
    {
        /// <summary>
        ///     Номер протокола
        /// </summary>
        public string Number { get; set; }
        public DateTime? Date { get; set; }
    }
}
