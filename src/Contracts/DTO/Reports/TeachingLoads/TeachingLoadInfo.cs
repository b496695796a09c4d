using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.TeachingLoads
{
    /// <summary>
    /// Строка отчета о педагогической нагрузке: урок одной группы и один ученик этой группы.
    /// </summary>
    [Serializable]
    public class TeachingLoadInfo
    {
        public string ClassType { get; set; }
        public string SchoolClass { get; set; }
        public string Subject { get; set; }
        public string TeacherFio { get; set; }
        public long Lesson { get; set; }
        public long Student { get; set; }
        /// <summary>
        /// Federal, regional and school hours of the lesson together.
        /// </summary>
        public double Hours { get; set; }
    }
}
