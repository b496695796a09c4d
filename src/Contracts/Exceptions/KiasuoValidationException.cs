using System;

// ReSharper disable once CheckNamespace
namespace Contracts.Exceptions
{
    /// <summary>
    /// Данные не прошли проверку (например, найдено больше записей, чем допускается).
    /// </summary>
    [Serializable]
    public class KiasuoValidationException : KiasuoException
    {
        public KiasuoValidationException(string message)
            : base(message)
        {
        }
    }
}
