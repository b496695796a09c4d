// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Форма обучения класса (справочник DX_EDUCATION_FORM_TYPE). Queries compare the stored
    /// number with 0 for the day form, so the values are fixed; the reports of different years
    /// name the same forms differently, hence the aliases.
    /// </summary>
    public enum EducationFormType
    {
        /// <summary>
        /// Дневная (очная) форма.
        /// </summary>
        Day = 0,
        DayForm = Day,
        DayType = Day,
        Form = Day,
        Full = Day,
        FullTime = Day,
        Normal = Day,
        NotSet = Day,
        OFO = Day,
        _0 = Day,

        /// <summary>
        /// Вечерняя очная форма.
        /// </summary>
        Evening = 1,
        Evn = Evening,
        Internal = Evening,
        Internally = Evening,
        NightType = Evening,

        /// <summary>
        /// Вечерняя заочная форма.
        /// </summary>
        ExtramuralEvening = 2,
        ByCorrespondence = ExtramuralEvening,
        Correspondence = ExtramuralEvening,
        EveningPartTimeType = ExtramuralEvening,
        EvnOnTeacherConsulting = ExtramuralEvening,

        /// <summary>
        /// Вечерняя очно-заочная форма.
        /// </summary>
        ExtramuralOutdoor = 3,
        Both = ExtramuralOutdoor,
        BothCorresAndInternal = ExtramuralOutdoor,
        EveningFullTimeType = ExtramuralOutdoor,
        EvnPersonal = ExtramuralOutdoor
    }
}
