// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Заглушка результата, когда вызывающий не передал свой: ошибка и итог в неё не пишутся.
    /// </summary>
    public class EmptyTaskAsyncResult : TaskAsyncResult
    {
    }
}
