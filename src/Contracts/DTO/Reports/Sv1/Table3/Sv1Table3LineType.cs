// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1.Table3
{
    /// <summary>
    /// Особый вид строки таблицы 3 отчета СВ-1.
    /// </summary>
    public enum Sv1Table3LineType
    {
        Ten,
        Other,
    }
}
