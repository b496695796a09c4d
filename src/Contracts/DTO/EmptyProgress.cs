// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Ход операции, который никуда не сообщается (для запуска без вызывающего результата).
    /// </summary>
    public class EmptyProgress : ITaskProgress
    {
        public void Start()
        {
        }

        public void Label(string text)
        {
        }

        public void Finish()
        {
        }
    }
}
