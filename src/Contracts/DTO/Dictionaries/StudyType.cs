// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Форма обучения ученика в классе (StudentInClass.StudyType). Rik76 2009 counts pupils taught
    /// individually at home as value 0 and family education as _2; the reports of the two years
    /// run the same counts under the other names, which are aliases.
    /// </summary>
    public enum StudyType
    {
        /// <summary>Индивидуальное обучение на дому.</summary>
        Individual = 0,
        Normal = Individual,
        OnHome = Individual,

        /// <summary>Экстернат.</summary>
        Extern = 1,

        /// <summary>Семейное образование.</summary>
        Family = 2,
        _2 = Family,
        Advanced = Family,
        FamilyStudy = Family
    }
}
