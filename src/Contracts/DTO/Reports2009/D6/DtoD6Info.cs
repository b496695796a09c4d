using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D6
{
    /// <summary>
    /// Данные одного учреждения для отчёта Д-6: численность обучающихся, классов, учителей и тип
    /// учреждения.
    /// </summary>
    [Serializable]
    public class DtoD6Info
    {
        public string OuKod { get; set; }

        /// <summary>
        /// Код типа учреждения: 1 - начальная, 2 - основная, 3 - средняя школа; 0 - не задан.
        /// </summary>
        public int OuType { get; set; }

        public bool IsCitySchool { get; set; }
        public long StudentCount { get; set; }
        public int StudentCountInHighClasses { get; set; }
        public int ClassCount { get; set; }
        public long ClassWithComplectsCount { get; set; }
        public long ClassComplectLess15 { get; set; }
        public int TeacherCount { get; set; }
    }
}
