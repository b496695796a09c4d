// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Графа отчёта о выплатах за классное руководство, в которую попадает класс.
    /// </summary>
    public enum ColumnType
    {
        Undefined,
        Common,
        Evening,
        CorrectionCenter,
        Special6,
        Special12,
        Internat
    }
}
