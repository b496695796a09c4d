using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Новый класс: параллель, литера, режим обучения и свойства.
    /// </summary>
    [Serializable]
    public class DtoNewSchoolClass
    {
        public ClassType? ClassType { get; set; }
        public string Letter { get; set; }
        public StudyingSchedule? Schedule { get; set; }
        public DtoSchoolClassProperties Properties { get; set; }
    }
}
