// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Migration
{
    /// <summary>
    ///     Состояние пакета обновлений.
    /// </summary>
    public enum MigrationStatus
    {
        Exported,
        ToImport,
        Passed
    }
}
