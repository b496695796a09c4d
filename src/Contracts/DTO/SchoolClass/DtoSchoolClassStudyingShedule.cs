using System;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.OuPassport;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.SchoolClass
{
    /// <summary>
    ///     Режим обучения класса: расписание, форма обучения и тип выпуска.
    /// </summary>
    [Serializable]
    public class DtoSchoolClassStudyingShedule : DtoIdentified
    {
        public DtoSchoolClassStudyingShedule(long id, string text, StudyingSchedule? schedule, ClassType classType)
            : base(id)
        {
            Text = text;
            Schedule = schedule;
            ClassType = classType;
        }

        /// <summary>
        ///     Текст класса, например "11Б"
        /// </summary>
        public string Text { get; set; }
        public StudyingSchedule? Schedule { get; set; }
        public ClassType ClassType { get; set; }
        public GraduateType GraduateType { get; set; }
        /// <summary>
        ///     Форма обучения текстом, например "Дневная"
        /// </summary>
        public string SchoolClassStudyType { get; set; }
    }
}
