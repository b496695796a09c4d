/*
 * Turns a ClassProfileType value into a fixed Russian profile name through a switch with one case
 * per listed member. Any value that no case matches falls back to ToString, so it yields the enum
 * identifier text instead of a Russian name.
 */
using Contracts.DTO.Dictionaries;

namespace DB.Reports2009
{
    /// <summary>
    /// Текст профиля класса, как его сравнивают отчеты 2009 года (ОШ-1 раздел 18, Д-8 раздел 6).
    /// </summary>
    public static class ClassProfileTypeExtensions
    {
        public static string GetText(this ClassProfileType profileType)
        {
            // Each case returns straight away. The switch has no default, so any value without a
            // case drops through to the return after it.
            switch (profileType)
            {
                case ClassProfileType.NoProfile:
                    return "нет профиля";
                case ClassProfileType.IT:
                    return "Информационно-технологический";
                case ClassProfileType.AT:
                    return "Агротехнологический";
                case ClassProfileType.ET:
                    return "Индустриально-технологический";
                case ClassProfileType.TechnologicalOther:
                    return "Другой технологический";
                case ClassProfileType.PhysicsMath:
                    return "Физико-математический";
                case ClassProfileType.PhysicsChemistry:
                    return "Физико-химический";
                case ClassProfileType.ChemistryBiology:
                    return "Химико-биологический";
                case ClassProfileType.BiologyGeography:
                    return "Биолого-географический";
                case ClassProfileType.SocialEcon:
                    return "Социально-экономический";
                case ClassProfileType.SocialHumanities:
                    return "Социально-гуманитарный";
                case ClassProfileType.Philology:
                    return "Филологический";
                case ClassProfileType.HumanArt:
                    return "Художественно-эстетический";
                case ClassProfileType.DefenseSport:
                    return "Оборонно-спортивный";
                case ClassProfileType.Other:
                    return "Другой";
            }
            // This is reached for any member without a case, and also for a number cast to the
            // enum that matches no member, where ToString gives the number's digits.
            return profileType.ToString();
        }
    }
}
