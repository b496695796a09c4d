using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Сообщение о миграции ученика.
    /// </summary>
    [Serializable]
    public class DtoMigrationMessage
    {
    }
}
