// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Rik83
{
    /// <summary>
    /// Уровень образования работника в группировке отчета РИК-83.
    /// </summary>
    public enum Rik83EduType
    {
        Unknown,
        Primary,
        Main,
        SpecBase,
        Middle,
        SecondaryGeneral,
        SecondaryCommon,
        SecondaySpecial,
        UncompletedHigher,
        Higher,
        Other,
    }
}
