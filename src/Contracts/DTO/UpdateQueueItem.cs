using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Элемент очереди синхронизации. Не получен, пока RecievedTime не задано.
    /// </summary>
    [Serializable]
    public class UpdateQueueItem : IHasId
    {
        public virtual long Id { get; set; }

        /// <summary>
        /// Код КИАСУО источника.
        /// </summary>
        public virtual string Sender { get; set; }

        public virtual DateTime EnqueueTime { get; set; }
        public virtual DateTime? RecievedTime { get; set; }
    }
}
