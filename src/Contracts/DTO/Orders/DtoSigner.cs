using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Работник, который может подписать приказ: ставка (Id), ФИО и должность.
    /// </summary>
    [Serializable]
    public class DtoSigner : DtoIdentified
    {
        public Fio Fio { get; set; }
        /// <summary>
        ///     Наименование должности
        /// </summary>
        public string Job { get; set; }
    }
}
