// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Ступень школы по выпуску (Ou.SchoolType): начальная, основная (9 классов) или средняя
    /// (11 классов). The old D4 report names the three by the last class, Rik76 calls the full
    /// school Middle; those names are aliases.
    /// </summary>
    public enum SchoolGraduateType
    {
        /// <summary>Тип не определён: паспорт не заполнен или ни одно правило не подошло.</summary>
        Unknown,

        /// <summary>Начальная школа.</summary>
        BeginnerSchool,
        NONE = BeginnerSchool,

        /// <summary>Основная школа.</summary>
        Basic,
        NINE = Basic,

        /// <summary>Средняя (полная) школа.</summary>
        Full,
        ELEVEN = Full,
        Middle = Full
    }
}
