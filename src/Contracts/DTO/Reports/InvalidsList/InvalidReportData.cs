using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.InvalidsList
{
    /// <summary>
    /// Строка списка учащихся-инвалидов.
    /// </summary>
    [Serializable]
    public class InvalidReportData
    {
        /// <summary>
        /// Порядковый номер; нумерация сквозная по всем ОУ отчёта.
        /// </summary>
        public int Number { get; set; }
        public string OuKiasuoCode { get; set; }
        public string OuShortName { get; set; }
        public string Fio { get; set; }
        public string BirthDate { get; set; }
        public string ClassName { get; set; }
        public string LivingAddress { get; set; }
        /// <summary>
        /// Форма обучения ученика текстом.
        /// </summary>
        public string StudyType { get; set; }
        /// <summary>
        /// Вид инвалидности.
        /// </summary>
        public string Remarks { get; set; }
    }
}
