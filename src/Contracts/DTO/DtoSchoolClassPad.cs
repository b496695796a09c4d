using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Класс на панели классов вместе с числом учеников на дату.
    /// </summary>
    [Serializable]
    public class DtoSchoolClassPad
    {
        public DtoSchoolClassPad(DtoSchoolClass schoolClass, long studentCount)
        {
            SchoolClass = schoolClass;
            StudentCount = studentCount;
        }

        public DtoSchoolClass SchoolClass { get; set; }
        public long StudentCount { get; set; }
    }
}
