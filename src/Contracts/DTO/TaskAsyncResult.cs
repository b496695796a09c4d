using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Результат фоновой операции: ход, процент, сообщения этапов, ошибка и итоговый результат.
    /// </summary>
    public class TaskAsyncResult
    {
        private readonly List<string> results = new List<string>();

        public ITaskProgress Progress { get; set; }

        public int Percent { get; set; }

        /// <summary>
        /// Текст ошибки; null, если операция прошла без ошибки.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Итог операции (таблица, байты файла, идентификатор и т.п.).
        /// </summary>
        public object FinalResult { get; set; }

        /// <summary>
        /// Сообщения этапов в порядке добавления.
        /// </summary>
        public IList<string> Results
        {
            get { return results; }
        }

        public void AddResult(string text)
        {
            results.Add(text);
        }
    }
}
