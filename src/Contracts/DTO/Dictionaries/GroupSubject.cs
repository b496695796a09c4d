// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Группа предметов (Subject.GroupSubject, SubjectHours.GroupSubject). Rik83Helper keys a
    /// dictionary by the Russian members, so they stay distinct.
    /// </summary>
    public enum GroupSubject
    {
        Алгебра,

        География,

        Геометрия,

        Графика,

        Иностранный_язык,
        ForeignLanguage = Иностранный_язык,

        /// <summary>Языки народов Российской Федерации (родные языки).</summary>
        LanguagesOfRussianFederation,
        Language = LanguagesOfRussianFederation,
        LanguageRF = LanguagesOfRussianFederation,

        Информатика,

        Искусство_музыка_ИЗО_МХК,

        История,

        История_Культуры_Карелии,

        История_и_Обществознание,

        Карелия_7_8,

        Литература,

        Математика,

        Начальная_школа,

        Обществознание,

        Основы_безопасности_жизнедеятельности,

        Основы_православной_культуры,

        Основы_религии_в_России,

        Педагог_психолог,

        Построение_карты,

        Прикладной_труд,

        Профильные_предметы_естественнонаучные_дисциплины_биология_химия_физика_экология,

        Профильные_предметы_математика,

        Профильные_предметы_филология_литература_русский_язык_МХК,

        Сельскохозяйственный_труд_обработки_земли,

        Социальный_педагог,

        Технология_трудовое_обучение_профессиональное_обучение,

        Физика,

        Физическая_культура,

        Химия,

        /// <summary>
        /// Интегрированные группы для детей с ОВЗ и инвалидов; Rik83Helper tells the kinds apart
        /// by SubjectInnerId.
        /// </summary>
        __Созд_интегр_группы_для_детей_с_ОВЗ__и_инвалид_и_ины
    }
}
