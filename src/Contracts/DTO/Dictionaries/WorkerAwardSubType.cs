using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид награды работника внутри типа награды (справочник D_WORKER_AWARD_SUB_TYPE).
    /// </summary>
    [Serializable]
    public class WorkerAwardSubType : BaseDtoDictionaryItem
    {
        /// <summary>
        /// Тип награды, к которому относится вид; по нему DictionaryDao.GetAwardSubList отбирает виды.
        /// </summary>
        public virtual WorkerAwardType WorkerAwardTypeEx { get; set; }
    }
}
