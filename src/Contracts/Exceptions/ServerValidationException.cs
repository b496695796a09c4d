using System;

// ReSharper disable once CheckNamespace
namespace Contracts.Exceptions
{
    /// <summary>
    /// Сервер отклонил запрос: входные данные не подходят для операции.
    /// </summary>
    [Serializable]
    public class ServerValidationException : KiasuoException
    {
        public ServerValidationException(string message)
            : base(message)
        {
        }
    }
}
