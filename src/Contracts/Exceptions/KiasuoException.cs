using System;

// ReSharper disable once CheckNamespace
namespace Contracts.Exceptions
{
    /// <summary>
    /// Ошибка системы с сообщением для пользователя.
    /// </summary>
    [Serializable]
    public class KiasuoException : Exception
    {
        public KiasuoException(string message)
            : base(message)
        {
        }
    }
}
