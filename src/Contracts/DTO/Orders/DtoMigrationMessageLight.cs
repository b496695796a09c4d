using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Сообщение о миграции ученика, сокращённый вид.
    /// </summary>
    [Serializable]
    public class DtoMigrationMessageLight : DtoIdentified
    {
        public long? SenderId { get; set; }
        public long? ReceiverId { get; set; }
        public string ReceiverText { get; set; }
        /// <summary>
        ///     Тема
        /// </summary>
        public string Type { get; set; }
        public bool Delivered { get; set; }
    }
}
