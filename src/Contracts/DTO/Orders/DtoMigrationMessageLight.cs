using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Сообщение о миграции ученика, сокращённый вид.
    /// </summary>
    [Serializable]
    public class DtoMigrationMessageLight
    {
    }
}
