// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Образование работника или родителя (Worker.Education, Parent.Education). The Rik83 reports
    /// of both years group a worker's Russian-named values; the old one's helper also groups the
    /// Latin names; each switch over them needs its members distinct. NEUK ("не указано") is the same value as Не_указано.
    /// </summary>
    public enum EducationType
    {
        Не_указано,
        NEUK = Не_указано,

        Высшее_педагогическое,

        Высшее_непедагогическое,

        Незаконченное_высшее_педагогическое,

        Незаконченное_высшее_непедагогическое,

        Среднее_специальное_педагогическое,

        Среднее_специальное_непедагогическое,

        Незаконченное_среднее_специальное,

        Начальное_профессиональное,

        Среднее_общее,

        Среднее_общее_популярно,

        Основное_общее,

        Primary,

        UdPrimary,

        Trudnovosp,

        Main,

        UdMain,

        Special,

        SpecMain,

        Middle,

        Primprof,

        Unknown,

        Ugl,

        Kadet,

        NachUgl
    }
}
