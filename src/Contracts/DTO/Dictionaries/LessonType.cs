// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид занятия (Lesson.LessonType, справочник LessonTypeEx). The reports query ordinary
    /// lessons under several names; they are aliases of Lesson. Factoring is the type whose
    /// name the student table omits, i.e. the ordinary lesson too.
    /// </summary>
    public enum LessonType
    {
        /// <summary>Обычный урок (предмет учебного плана).</summary>
        Lesson,
        Basic = Lesson,
        Factoring = Lesson,
        Normal = Lesson,
        Regular = Lesson,
        Subject = Lesson,

        /// <summary>Индивидуальное занятие.</summary>
        Individual,

        /// <summary>Региональный компонент.</summary>
        Regional,

        /// <summary>Факультатив (элективный курс).</summary>
        Elective,
        Facultative = Elective
    }
}
