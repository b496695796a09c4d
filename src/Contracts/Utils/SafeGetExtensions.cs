using System;

// ReSharper disable once CheckNamespace
namespace Contracts.Utils
{
    /// <summary>
    /// Чтение значения у объекта, который может отсутствовать.
    /// </summary>
    public static class SafeGetExtensions
    {
        /// <summary>
        /// Значение getter(obj); для null-объекта - значение по умолчанию (null для ссылок).
        /// </summary>
        public static TResult SafeGet<T, TResult>(this T obj, Func<T, TResult> getter) where T : class
        {
            return obj == null ? default(TResult) : getter(obj);
        }
    }
}
