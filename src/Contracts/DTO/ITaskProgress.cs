// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Ход длительной операции (TaskAsyncResult.Progress): начало, текущий этап, окончание.
    /// </summary>
    public interface ITaskProgress
    {
        void Start();

        /// <summary>
        /// Название текущего этапа.
        /// </summary>
        void Label(string text);

        void Finish();
    }
}
