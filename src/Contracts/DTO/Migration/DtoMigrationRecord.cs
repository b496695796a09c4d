using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Migration
{
    /// <summary>
    ///     Запись о пакете обновлений (созданном или принятом).
    /// </summary>
    [Serializable]
    public class DtoMigrationRecord : DtoIdentified
    {
        public string Code { get; set; }
        public string GeneratedFor { get; set; }
        public int Generation { get; set; }
        public MigrationStatus Status { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>
        ///     Дата принятия текстом; пустая строка для созданных здесь пакетов.
        /// </summary>
        public string ReceiveDate { get; set; }
    }
}
