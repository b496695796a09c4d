// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Форма обучения ученика в классе (StudentInClass.StudyType). Normal (0) is the ordinary
    /// pupil, the value of a new placement. Rik76 2009 counts family education as _2; the
    /// reports of the two years run the same counts under the other names, which are aliases.
    /// </summary>
    public enum StudyType
    {
        /// <summary>Обычное обучение в классе.</summary>
        Normal,

        /// <summary>Индивидуальное обучение на дому.</summary>
        Individual,
        OnHome = Individual,

        /// <summary>Экстернат.</summary>
        Extern,

        /// <summary>Семейное образование.</summary>
        Family,
        _2 = Family,
        Advanced = Family,
        FamilyStudy = Family
    }
}
