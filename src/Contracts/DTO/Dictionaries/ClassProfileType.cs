// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Профиль обучения класса (SchoolClass.ClassProfileType); один член на строку раздела 6 отчёта Д-8.
    /// </summary>
    public enum ClassProfileType
    {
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
