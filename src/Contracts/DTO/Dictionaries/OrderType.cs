// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид приказа (OrderInfo.OrderType, справочник OrderTypeEx). Where reports of different
    /// years count the same rows with differently named order types (same query, same row text,
    /// same order entity loaded), the names are aliases.
    /// </summary>
    public enum OrderType
    {
        /// <summary>Зачисление в ОУ (EnterOldOrder).</summary>
        EnterOldOrder,
        Direction = EnterOldOrder,

        /// <summary>Выбытие из ОУ (LeaveOuOrder).</summary>
        LeaveOuOrder,
        LeaveOrder = LeaveOuOrder,
        LeaveOu = LeaveOuOrder,

        /// <summary>
        /// Оставлен на повторный год обучения: the OSH1, Sv1 and Rik76 generators count repeaters
        /// by these names.
        /// </summary>
        StudentOstavlenNaVtoroyGod,
        OrderStayAtAnotherYear = StudentOstavlenNaVtoroyGod,
        RepeatedCourse = StudentOstavlenNaVtoroyGod,

        /// <summary>
        /// Перевод в следующий класс: Rik76 of both years, NhibernateLinqExt and StudentTabel count
        /// promotions by StudentMovingNext and StudentMovingNext2, the student card by StudentMoved
        /// and StudentMovedDifferentStudyForm.
        /// </summary>
        StudentMovingNext,
        StudentMoved = StudentMovingNext,

        StudentMovingNext2,
        StudentMovedDifferentStudyForm = StudentMovingNext2,

        /// <summary>Выпуск из основной школы.</summary>
        BasicShoolOutOrder,

        /// <summary>Выпуск из основной школы экстерном.</summary>
        BasicSchoolExternOutOrder,
        PermissionScool5orLess = BasicSchoolExternOutOrder,

        /// <summary>Выпуск из основной школы со справкой.</summary>
        SpravkaBasicSchoolOutOrder,

        /// <summary>Выпуск из средней (полной) школы.</summary>
        FullSchoolOutOrder,

        /// <summary>Выпуск из средней (полной) школы экстерном.</summary>
        FullSchoolExternOutOrder,
        GraduateExtern = FullSchoolExternOutOrder,
        PermissionSchool9orLess = FullSchoolExternOutOrder,

        /// <summary>Выпуск из средней (полной) школы без аттестата (со справкой).</summary>
        SpravkaFullSchoolOutOrder,
        GraduateWithoutAttestat = SpravkaFullSchoolOutOrder,
        ToOtherSchoolAboutGraduation = SpravkaFullSchoolOutOrder,

        /// <summary>Обучение в форме экстерната.</summary>
        Education,

        EduOuFinish,

        EduOuFinish2,

        EduOuFinish3,

        EduOuIncomplete2,

        EduOuIncomplete2V2,

        EduOuIncomplete3,

        // Past the two values StudentMoved and StudentMovedDifferentStudyForm had, so stored
        // orders keep their types.
        StudentExcluded = EduOuIncomplete3 + 3,

        StudentStopStudied,

        StudentGraduatedAndLeft,

        StudentGraduatedAndWent,

        StudentGraduatedAndStay,

        StudentGraduatedAndLeftFromOuInOu,

        StudentGraduatedAndWentFromOuInOu,

        StudentGraduatedAndStayFromOuInOu,

        /// <summary>Приём работника на должность.</summary>
        JobGranted,

        /// <summary>Увольнение работника с должности.</summary>
        JobCanceled,

        /// <summary>Перевод в другой класс.</summary>
        MoveClass,

        /// <summary>Условный перевод в следующий класс.</summary>
        TrialMoveToNextClass,

        /// <summary>Прибытие из другого ОУ.</summary>
        ArriveFromOtherOu
    }
}
