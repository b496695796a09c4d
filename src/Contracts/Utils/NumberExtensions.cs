using System;

// ReSharper disable once CheckNamespace
namespace Contracts.Utils
{
    /// <summary>
    ///     Преобразования чисел.
    /// </summary>
    public static class NumberExtensions
    {
        /// <summary>
        ///     Целое, ближайшее к значению (половины - от нуля): 1234.5 даёт 1235.
        /// </summary>
        public static int ToInt(this double value)
        {
            return (int) Math.Round(value, MidpointRounding.AwayFromZero);
        }
    }
}
