/*
 * Extension helpers for the Rik83 reports. One tests a Rik83Stat record for pensioner age by sex.
 * The other collapses the detailed EducationType values into the coarser Rik83EduType groups.
 */
namespace DB.Reports.Rik83
{
    using Contracts.DTO.Dictionaries;
    using Contracts.DTO.Reports.Rik83;

    /// <summary>
    /// Дополнительные экстеншоны для Rik83
    /// </summary>
    internal static class Rik83Exts
    {
        /// <summary>
        /// Women count from age 55 and men from 60, both inclusive; a Sex value other than Female
        /// or Male never counts as a pensioner.
        /// </summary>
        public static bool IsPensioner(this Rik83Stat stat)
        {
            return 
                (stat.Vozrast >= 55 && stat.Sex == Sex.Female) || 
                (stat.Vozrast >= 60 && stat.Sex == Sex.Male);
        }

        /// <summary>
        /// Several school-level and staff-qualification values fold into one group each; for
        /// example UdMain and Special both become Main.
        /// </summary>
        public static Rik83EduType ToRik83EduType(this EducationType education)
        {
            switch (education)
            {
                case EducationType.Primary:
                case EducationType.UdPrimary:
                case EducationType.Trudnovosp:  
                    return Rik83EduType.Primary;
                case EducationType.Main:
                case EducationType.UdMain:
                case EducationType.Special:
                    return Rik83EduType.Main;
                case EducationType.SpecMain:
                    return Rik83EduType.SpecBase;
                case EducationType.Middle:
                case EducationType.Primprof:
                    return Rik83EduType.Middle;
                // EducationType.Unknown maps to Other, not to Rik83EduType.Unknown.
                case EducationType.Unknown:
                case EducationType.Ugl:
                case EducationType.Kadet:
                case EducationType.NachUgl:
                    return Rik83EduType.Other;
                case EducationType.Высшее_педагогическое:
                case EducationType.Высшее_непедагогическое:
                    return Rik83EduType.Higher;
                case EducationType.Незаконченное_высшее_педагогическое:
                case EducationType.Незаконченное_высшее_непедагогическое:
                    return Rik83EduType.UncompletedHigher;
                case EducationType.Среднее_специальное_педагогическое:
                    return Rik83EduType.SecondaryCommon;
                case EducationType.Среднее_специальное_непедагогическое:
                    return Rik83EduType.SecondaySpecial;
                case EducationType.Среднее_общее:
                    return Rik83EduType.SecondaryGeneral;
            }

            // Any value not listed in the switch, including ones added to EducationType later,
            // falls through to Unknown.
            return Rik83EduType.Unknown;
        }
    }
}
