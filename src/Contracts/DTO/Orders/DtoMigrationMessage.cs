using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Сообщение о миграции ученика.
    /// </summary>
    [Serializable]
    public class DtoMigrationMessage : DtoMigrationMessageLight
    {
        /// <summary>
        ///     Тело сообщения
        /// </summary>
        public byte[] Body { get; set; }
    }
}
