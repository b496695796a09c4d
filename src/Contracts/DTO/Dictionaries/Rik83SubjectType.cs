// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Профильный предмет учителя для отчёта РИК-83 (Rik83DataHelper.ProfileSubject, справочник
    /// Rik83SubjectTypeEx). Rik83Helper derives the Russian-named members from the subjects a
    /// teacher teaches; the 2009 rule pack counts teachers per table line by the Latin names. A
    /// Latin name that is the same subject as a Russian one is its alias, so the lines count the
    /// derived subjects.
    /// </summary>
    public enum Rik83SubjectType
    {
        География,
        geografia = География,

        Графика,

        Другие_предметы,
        prochie = Другие_предметы,

        Индивидуальное_обучение_ребенку_с_ограниченными_возможностями_здоровья,

        Иностранный_язык,

        Иностранный_язык_англ,
        angl_yaz = Иностранный_язык_англ,

        Иностранный_язык_другие,
        inostrannye_yazyki = Иностранный_язык_другие,

        Иностранный_язык_нем,
        german_yaz = Иностранный_язык_нем,

        Иностранный_язык_франц,
        franz_yaz = Иностранный_язык_франц,

        Информатика,
        informatika = Информатика,

        Искусство_музыка_ИЗО_МХК,

        История_Культуры_Карелии,

        История_и_обществознание,
        istoria = История_и_обществознание,

        Карелия_7_8,

        Литература,

        Математика,
        matematika = Математика,

        Математика_геометрия,

        Начальная_школа,
        nachalnye_klassy = Начальная_школа,

        Обучение_в_классах_выравнивания,

        Основы_безопасности_жизнедеятельности,
        obzh = Основы_безопасности_жизнедеятельности,

        Основы_православной_культуры,

        Основы_религии_в_России,

        Педагог_психолог,

        Построение_карты,

        Профильные_предметы_естественнонаучные_дисциплины,

        Профильные_предметы_математика,

        Профильные_предметы_филология,

        Сельскохозяйственный_труд_обработки_земли,

        Социальный_педагог,

        Технология_трудовое_обучение_профессиональное_обучение,
        trudovoe_obuchenie = Технология_трудовое_обучение_профессиональное_обучение,

        Физика,
        fizika = Физика,

        Физическая_культура,

        Химия,
        chimia = Химия,

        ForeignYazik,

        biologia,

        izo_i_cherchenie,

        muzyka_i_peniye,

        nerus_yaz_lit,

        ploskopsh,

        rus_yaz_lit
    }
}
