using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D7
{
    /// <summary>
    /// Группы классов отчёта Д-7: 1-4, 5-9 и 10-12 классы (по номеру параллели).
    /// </summary>
    public static class D7ClassTypeExtensions
    {
        /// <summary>
        /// 1-4 классы.
        /// </summary>
        public static bool Is14(this ClassType classType)
        {
            return IsBetween(classType, 1, 4);
        }

        /// <summary>
        /// 5-9 классы.
        /// </summary>
        public static bool Is59(this ClassType classType)
        {
            return IsBetween(classType, 5, 9);
        }

        /// <summary>
        /// 10-12 классы.
        /// </summary>
        public static bool Is1012(this ClassType classType)
        {
            return IsBetween(classType, 10, 12);
        }

        private static bool IsBetween(ClassType classType, int from, int to)
        {
            var number = (int)classType;
            return number >= from && number <= to;
        }
    }
}
