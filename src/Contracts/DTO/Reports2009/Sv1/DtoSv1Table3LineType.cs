// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Вид строки таблицы 3 отчёта СВ-1: обычная или строка экстернов (в графу экстернов она себя не
    /// считает).
    /// </summary>
    public enum DtoSv1Table3LineType
    {
        Common,
        Extern
    }
}
