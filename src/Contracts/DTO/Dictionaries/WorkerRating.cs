using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Разряд оплаты труда работника (справочник D_WORKER_RATING).
    /// </summary>
    [Serializable]
    public class WorkerRating : BaseDtoDictionaryItem
    {
        /// <summary>
        /// Номер разряда; РИК-83 раскладывает работников по разрядам с 7 по 18.
        /// </summary>
        public virtual int Number { get; set; }
    }
}
