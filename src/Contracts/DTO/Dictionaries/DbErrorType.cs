// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид ошибки в данных, найденной при формировании отчёта (последний аргумент ReportError).
    /// The old and the 2009 generators report the same problems under different names; those
    /// names are aliases.
    /// </summary>
    public enum DbErrorType
    {
        ERROR,

        INFORMATION,

        /// <summary>Нет учебного плана ОУ на год.</summary>
        StudyPlanNotExist,
        OuWithoutStudyPlan = StudyPlanNotExist,

        /// <summary>Не задан (или задан неверно) тип/вид ОУ.</summary>
        NotExistsOuType,
        InvalidOuType = NotExistsOuType,
        SchoolTypeNotFilled = NotExistsOuType,

        /// <summary>ОУ исключено из отчёта: коррекционное или без типа и вида.</summary>
        IncorrectOuType,
        NotValidOus = IncorrectOuType,

        /// <summary>Не заполнено свойство (папка) паспорта ОУ.</summary>
        EmptyPropertyField,
        NOTFILLED = EmptyPropertyField,

        /// <summary>Ученик без параллели.</summary>
        UnknownClass,
        StudentWithoutType = UnknownClass,

        NoBirthDate,

        NoGraduateDocuments,

        GraduateDocumentMismatch,

        TableForPrevYearIsMissing,

        EveningNotRealEvening,

        EveningClassWithNormalForm,

        EveningWithNoEveningClasses,

        WrongOu,

        CorrectionClass,

        NotFullForm
    }
}
