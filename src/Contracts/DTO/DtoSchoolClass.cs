using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Класс для списков: параллель, литера, форма обучения, коррекция и профиль.
    /// Создаётся также запросом "select new DtoSchoolClass(sc.Id, sc.ClassType, sc.Letter)".
    /// </summary>
    [Serializable]
    public class DtoSchoolClass
    {
        public DtoSchoolClass(long schoolClassId, ClassType classType, string letter)
        {
            SchoolClassId = schoolClassId;
            ClassType = classType;
            Letter = letter;
        }

        public long SchoolClassId { get; set; }
        public ClassType ClassType { get; set; }
        public string Letter { get; set; }
        public EducationFormType EducationFormType { get; set; }
        public CorrectionClassType? CorrectionType { get; set; }
        public ClassProfileType ClassProfileType { get; set; }
    }
}
