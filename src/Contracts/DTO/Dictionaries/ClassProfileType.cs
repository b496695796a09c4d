// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Профиль обучения класса (SchoolClass.ClassProfileType); один член на строку раздела 6 отчёта Д-8,
    /// кроме NoProfile (класс без профиля, значение по умолчанию).
    /// </summary>
    public enum ClassProfileType
    {
        /// <summary>Нет профиля.</summary>
        NoProfile,

        /// <summary>Информационно-технологический.</summary>
        IT,

        /// <summary>Агротехнологический.</summary>
        AT,

        /// <summary>Индустриально-технологический.</summary>
        ET,

        /// <summary>Другие технологические.</summary>
        TechnologicalOther,

        PhysicsMath,

        PhysicsChemistry,

        ChemistryBiology,

        BiologyGeography,

        SocialEcon,

        SocialHumanities,

        Philology,

        HumanArt,

        DefenseSport,

        Other
    }
}
