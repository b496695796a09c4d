/*
 * Runtime assertion helpers: every overload funnels into IsTrue(condition, message), which alone
 * throws InvalidOperationException on a false condition, so the others only choose the condition
 * and a default message.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.Utils
{
    /// <summary>
    /// Проверки условий, которые должны выполняться всегда; при нарушении бросается
    /// InvalidOperationException.
    /// </summary>
    public static class KAssert
    {
        public static void IsTrue(bool condition)
        {
            IsTrue(condition, "Assertion failed: condition is false");
        }

        public static void IsTrue(bool condition, string message)
        {
            if (!condition)
                throw new InvalidOperationException(message);
        }

        public static void IsFalse(bool condition)
        {
            // The condition is negated before the check, so IsFalse(true) throws with "condition
            // is true".
            IsTrue(!condition, "Assertion failed: condition is true");
        }

        public static void IsNotNull(object value)
        {
            IsTrue(value != null, "Assertion failed: value is null");
        }
    }
}
