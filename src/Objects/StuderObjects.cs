using Contracts;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.InOutLists;
using DB.Objects.Orders.StudentOrders;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DB.Objects
{
    /// <summary>
    /// Контакт ученика
    /// </summary>
    [RussianNamesAttribute("Контакт ученика", "")]
    public class StudentContact : VersionedStuderObject
    {
        /// <summary>
        /// Собственно контакт
        /// </summary>
        [RussianNamesAttribute("Контакт")]
        public virtual string ContactResource { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        [RussianNamesAttribute("Описание")]
        public virtual string Description { get; set; }

        /// <summary>
        /// Тип контакта (из классификатора)
        /// </summary>
        [RussianNamesAttribute("Тип контакта")]
        public virtual ContactType ContactType { get; set; }

        /// <summary>
        /// Тип места контакта (дом/школа)
        /// </summary>
        [RussianNamesAttribute("Тип места контакта")]
        public virtual ContactLocationType ContactLocation { get; set; }

        #region Convert functions

        /// <summary>
        /// Copies all contact fields, including Id, into the transfer object.
        /// </summary>
        public virtual DtoContact ToDtoContact()
        {
            return new DtoContact(Id, ContactResource, Description, ContactType, ContactLocation);
        }

        /// <summary>
        /// ContactType is not taken from the DTO, so the contact's type stays as it was when the
        /// contact was created.
        /// </summary>
        public virtual void UpdateFromDto(DtoContact dto)
        {
            ContactResource = dto.ContactResource;
            Description = dto.Description;
            ContactLocation = dto.ContactLocationType;
        }

        #endregion
    }

    [RussianNamesAttribute("Удостоверение личности ученика", "")]
    public class StudentDocument : VersionedStuderObject
    {
        /// <summary>
        /// Used when a pupil is first created from an intake form; the name of another document
        /// type is left null here.
        /// </summary>
        public StudentDocument(string seria, string number, DateTime? givenDate, string givenBy, DocumentType docType)
        {
            this.seria = seria;
            this.number = number;
            this.givenDate = givenDate;
            this.givenBy = givenBy;
            this.docType = docType;
        }

        /// <summary>
        /// Parameterless constructor for creating an empty document that is filled through its
        /// properties.
        /// </summary>
        public StudentDocument()
        {
        }

        /// <summary>
        /// Серия
        /// </summary>
        private string seria;

        /// <summary>
        /// Номер
        /// </summary>
        private string number;

        /// <summary>
        /// Дата выдачи
        /// </summary>
        private DateTime? givenDate;

        /// <summary>
        /// Кем выдан
        /// </summary>
        private string givenBy;

        /// <summary>
        /// Тип документа
        /// </summary>
        private DocumentType docType;

        /// <summary>
        /// Имя другого документа
        /// </summary>
        private string otherDocumentName;


        [RussianNamesAttribute("Серия")]
        public virtual string Seria
        {
            get { return seria; }
            set { seria = value; }
        }

        [RussianNamesAttribute("Номер")]
        public virtual string Number
        {
            get { return number; }
            set { number = value; }
        }

        [RussianNamesAttribute("Дата выдачи")]
        public virtual DateTime? GivenDate
        {
            get { return givenDate; }
            set { givenDate = value; }
        }

        [RussianNamesAttribute("Кем выдан")]
        public virtual string GivenBy
        {
            get { return givenBy; }
            set { givenBy = value; }
        }

        [RussianNamesAttribute("Тип документа")]
        public virtual DocumentType DocType
        {
            get { return docType; }
            set { docType = value; }
        }

        [RussianNamesAttribute("Название другого документа")]
        public virtual string OtherDocumentName
        {
            get { return otherDocumentName; }
            set { otherDocumentName = value; }
        }

        #region Convert functions

        /// <summary>
        /// Обновляет текущий документ из экземпляра DtoDocument
        /// </summary>
        /// <param name="dtoDocument"></param>
        public virtual void UpdateFromDto(DtoDocument dtoDocument)
        {
            Number = dtoDocument.Number;
            Seria = dtoDocument.Seria;
            DocType = dtoDocument.DocumentType;
            GivenDate = dtoDocument.GivenDate;
            GivenBy = dtoDocument.GivenBy;
            OtherDocumentName = dtoDocument.OtherDocumentName;
        }

        #endregion
    }

    /// <summary>
    /// группа в которой ути учащиеся
    /// </summary>
    [RussianNamesAttribute("Группа", "группы в которых ученики учатся (класс можно разбить на несколько групп)")]
    public class StudentGroup : VersionedStuderObject
    {
        /// <summary>
        /// Название группы
        /// </summary>
        [RussianNamesAttribute("Название", "")]
        public virtual string Text { get; set; }

        /// <summary>
        /// группа по умолчанию
        /// </summary>
        [RussianNamesAttribute("группа по умолчанию в классе", "")]
        public virtual bool IsDefault { get; set; }

        /// <summary>
        /// Когда пользователь не создает отдельных групп
        /// он работает со всем классом
        /// </summary>
        [RussianNamesAttribute("Учебный класс")]
        public virtual SchoolClass SchoolClass { get; set; }

        [RussianNamesAttribute("Ученики в группе")]
        public virtual IList<StudentInClass> StudentInClasses { get; set; }

        /// <summary>
        /// The member count is passed in by the caller rather than taken from StudentInClasses, so
        /// the list need not be loaded; SchoolClass must not be null.
        /// </summary>
        public virtual DtoStudentGroup ToDtoStudentGroup(long count)
        {
            return new DtoStudentGroup(Id, SchoolClass.Id, Text, count);
        }
    }

    /// <summary>
    /// это тот же ученик, только был найден в списке учеников школы
    /// появились дополнительные характеристики - приказ о зачислении/выбытии
    /// (объяснено переводом и десяткой приказов)
    /// А еще может быть случается человек не в класс
    /// </summary>
    [RussianNamesAttribute("Ученик в классе", "")]
    public class StudentInClass : OuOwned
    {
        /// <summary>
        /// ученик
        /// </summary>
        [RussianNamesAttribute("Ученик", "")]
        public virtual Student Student { get; set; }

        /// <summary>
        /// активный класс
        /// </summary>
        [RussianNamesAttribute("Класс", "")]
        public virtual SchoolClass SchoolClass { get; set; }

        /// <summary>
        /// период непосредственной учебы
        /// </summary>
        [RussianNamesAttribute("Период", "")]
        public virtual Period Period { get; set; }

        /// <summary>
        /// приказ о прибытии
        /// </summary>
        [RussianNamesAttribute("Приказ о прибытии", "")]
        public virtual Orders.BaseOrder OrderIn { get; set; }

        /// <summary>
        /// приказ о выбытии
        /// </summary>
        [RussianNamesAttribute("Приказ о выбытии", "")]
        public virtual Orders.BaseOrder OrderOut { get; set; }

        /// <summary>
        /// в старших классах надо ж отслеживать профиль класса
        /// </summary>
        [RussianNamesAttribute("Тип класса")]
        public virtual ClassType ClassType { get; set; }

        /// <summary>
        /// также может быть училось экстерном на дому - надо как-то отслеживать
        /// </summary>
        [RussianNamesAttribute("Тип обучения")]
        public virtual StudyType StudyType { get; set; }

        public StudentInClass()
        {
        }

        public StudentInClass(Student student)
        {
            Student = student;
        }

        /// <summary>
        /// Returns null when the record is not tied to a class; the order columns carry the order
        /// numbers, null where there is no order.
        /// </summary>
        public virtual DtoStudentInClass ToDtoStudentInClass()
        {
            if (SchoolClass == null) return null;
            return new DtoStudentInClass(Period, SchoolClass.Text, OrderIn?.OrderInfo.Number, OrderOut?.OrderInfo.Number);
        }
    }

    public static class StudentInClassExtensions
    {
        /// <summary>
        /// A null record gives an empty string rather than throwing.
        /// </summary>
        public static string GetClassText(this StudentInClass studentInClass)
        {
            if (studentInClass != null)
                return GetClassText(studentInClass.SchoolClass, studentInClass.StudyType, studentInClass.ClassType);
            return string.Empty; 
        }

        /// <summary>
        /// Home-schooled pupils are shown by class type with a trailing asterisk even if a class is
        /// set; otherwise the class name is used, falling back to the class type when there is no
        /// class.
        /// </summary>
        public static string GetClassText(this SchoolClass schoolClass, StudyType studyType, ClassType classType)
        {
            if (studyType == StudyType.OnHome)
                return classType.GetText() + "*";
            return schoolClass == null ? classType.GetText() : schoolClass.Text;
        }

        /// <summary>
        /// Позволяет отфильтровать ученика в конкретной дате
        /// </summary>
        /// <param name="src"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public static IEnumerable<StudentInClass> OnDate(this IEnumerable<StudentInClass> src, 
            DateTime date)
        {
            // Every record must have a Period; a null one throws. The result is lazy and
            // re-evaluated on each enumeration.
            return src.Where(t => t.Period.Contains(date));
        }        
    }

    /// <summary>
    /// при этом получается что ученик может учиться в нескольких группах
    /// - занимается в одной и той же группе по разным предметам
    /// - в разных групах по одному и тому предмету 
    /// </summary>
    [RussianNamesAttribute("Ученик в одной из групп", "")]
    public class StudentInClassGroup : VersionedStuderObject
    {
        /// <summary>
        /// Учащийся в классе к которому относится данная группа
        /// </summary>
        [RussianNamesAttribute("Ученик в классе", "")]
        public virtual StudentInClass StudentInClass { get; set; }

        /// <summary>
        /// группа в которой учится ученик
        /// </summary>
        [RussianNamesAttribute("Группа", "")]
        public virtual StudentGroup Group { get; set; }

    }

    /// <summary>
    /// этот класс служит для определения в каком ОУ был ученик в том или ином периоде
    /// фактически определяет время обучения в ОУ
    /// </summary>
    [RussianNamesAttribute("Ученик в школе", "")]
    public class StudentInOu : OuOwned
    {
        /// <summary>
        /// Номер его личной карты
        /// </summary>
        [RussianNamesAttribute("Номер личной карты", "")]
        public virtual string PersonalNumber { get; set; }

        /// <summary>
        /// приказ о прибытии
        /// </summary>
        [RussianNamesAttribute("Приказ о прибытии", "")]
        public virtual Orders.BaseOrder OrderIn { get; set; }

        /// <summary>
        /// приказ о выбытии
        /// </summary>
        [RussianNamesAttribute("Приказ о выбытии", "")]
        public virtual Orders.BaseOrder OrderOut { get; set; }

        /// <summary>
        /// Первый класс обучения в данном ОУ
        /// </summary>
        [RussianNamesAttribute("Первый класс в этом ОУ", "")]
        public virtual SchoolClass FirstClass { get; set; }

        /// <summary>
        /// Последний класс обучения в данном ОУ
        /// </summary>
        [RussianNamesAttribute("Последний класс в этом ОУ", "")]
        public virtual SchoolClass LastClass { get; set; }

        /// <summary>
        /// период обучения в ОУ
        /// </summary>
        [RussianNamesAttribute("Период", "")]
        public virtual Period Period { get; set; }

        /// <summary>
        /// Ученик
        /// </summary>
        [RussianNamesAttribute("Ученик")]
        public virtual Student Student { get; set; }

        /// <summary>
        /// ОУ
        /// </summary>
        [RussianNamesAttribute("ОУ")]
        public virtual Ou Ou { get; set; }

        #region Конструкторы

        public StudentInOu()
        { }

        public StudentInOu(Student student)
        {
            Student = student;
        }

        #endregion

        #region convert functions

        /// <summary>
        /// Entry-list row; OrderIn, its OrderInfo and OrderDate must be set or this throws. Origin
        /// columns are filled only for an EnterOldOrder and show "-" otherwise.
        /// </summary>
        public virtual DtoEnteredStudent ToDtoEnterStudent()
        {
            return new DtoEnteredStudent()
                       {
                           BirthDate = Student.Person.BirthDate,
                           Fio = Student.Person.LongFio,
                           Class = LastClass!=null?((int)LastClass.ClassType).ToString():"-",
                           EnterDate = OrderIn.OrderInfo.OrderDate.Value,
                           OrderNumber = OrderIn.OrderInfo.Number,
                           OuName = Ou.OuShortName,
                           WhereFromType = OrderIn is EnterOldOrder? ((EnterOldOrder) OrderIn).WhereFrom.ToString() : "-",
                           WhereFrom = OrderIn is EnterOldOrder ? ((EnterOldOrder) OrderIn).WhereFromAddress : "-"
                       };
        }


        /// <summary>
        /// Leaving-list row; OrderOut, its OrderInfo and OrderDate must be set. Address, place and
        /// reason are read only for a LeaveOuOrder, and the dictionaries must contain its place and
        /// reason keys or the lookup fails.
        /// </summary>
        public virtual DtoLeftStudent ToDtoLeftStudent(EnumDict<LeavingPlaceType, LeavingPlaceTypeEx> leavingPlaceTypes,
                  EnumDict<LeavingReasonType, LeavingReasonTypeEx> leavingReasonTypes)
        {
            return new DtoLeftStudent()
                       {
                           BirthDate = Student.Person.BirthDate,
                           Fio = Student.Person.LongFio,
                           Class = LastClass != null?((int)LastClass.ClassType).ToString():"-",
                           LeavingDate = OrderOut.OrderInfo.OrderDate.Value,
                           OrderNumber = OrderOut.OrderInfo.Number,
                           OuName = Ou.OuShortName,
                           LeavingAddress = OrderOut is LeaveOuOrder ? ((LeaveOuOrder)OrderOut).LeavingAddress : "-",
                           LeavingPlace =OrderOut is LeaveOuOrder ? leavingPlaceTypes[((LeaveOuOrder)OrderOut).ReasonToPlace.LeavingPlaceType] : "-",
                           LeavingReason = OrderOut is LeaveOuOrder ? leavingReasonTypes[((LeaveOuOrder)OrderOut).ReasonToPlace.LeavingReasonType] : "-"
                       };
        }

        #endregion
    }

    public static class StudentInOuExtensions
    {
        /// <summary>
        /// A pupil counts as evening if the school itself is evening or if the last class recorded
        /// for the pupil is an evening class; Ou must not be null.
        /// </summary>
        public static bool IsEveningStudent(this StudentInOu studentInOu)
        {
            return studentInOu.Ou.IsEveningSchool ||
                   (studentInOu.LastClass != null && studentInOu.LastClass.IsEveningClass());
        }
    }

    [RussianNamesAttribute("Оценка", "Оценка")]
    public class StudentMark : VersionedStuderObject
    {
        [RussianNamesAttribute("оценка", "")]
        public virtual MarkValue Mark { get; set; }

        [RussianNamesAttribute("Тип оценки")]
        public virtual MarkType MarkType { get; set; }

        /// <summary>
        /// Ссылка на ученика - для улученного селекта - без истории
        /// </summary>
        [RussianNamesAttribute("Ученик")]
        public virtual Student Student { get; set; }

        /// <summary>
        /// количество пропусков по уважительной причине
        /// </summary>
        [RussianNamesAttribute("пропуски по уважительной причине","")]
        public virtual int AbsenceWithReason { get; set; }

        /// <summary>
        /// количество пропусков по неуважительной причине
        /// </summary>
        [RussianNamesAttribute("пропуски по неуважительной причине", "")]
        public virtual int AbsenceWithoutReason { get; set; }

        /// <summary>
        /// количество прогулов по причине болезни
        /// </summary>
        [RussianNamesAttribute("пропуски по болезни", "")]
        public virtual int AbsenceSickness { get; set; }


        #region

        public virtual DtoStudentMark ToDtoStudentMark()
        {
            return new DtoStudentMark
                       {
                           Id = Id, 
                           Value = Mark, 
                           DtoMarkType = MarkType.ToDtoMarkType(),
                           Caption = MarkType.ShortText
                       };
        }

        #endregion

    }

    public static class StudentMarkExtensions
    {
        /// <summary>
        /// Возвращает перечень итоговых отметок из списка оценок
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static IEnumerable<StudentMark> Standard(this IEnumerable<StudentMark> src)
        {
            // Marks whose type maps to no standard mark are dropped; MarkType must be set on every
            // mark.
            return src.Where(mark => mark.MarkType.StandardMark != StandardMarkType.None);
        }

        /// <summary>
        /// Keeps only the term marks of the same kind as the first term mark found. For example, a
        /// list of quarter, semester and quarter marks in that order yields only the two quarter
        /// marks.
        /// </summary>
        public static IEnumerable<StudentMark> StandardNonItog(this IEnumerable<StudentMark> src)
        {
            IEnumerable<StudentMark> standards = src.Standard();
            
            Func<StandardMarkType, bool> neededMark = null;

            foreach (var mark in standards)
            {
                // The first standard mark that is a semester, trimester or quarter mark fixes the
                // period kind for the rest; standard marks before it that are none of these are
                // skipped.
                if (neededMark == null)
                {
                    var mt = mark.MarkType.StandardMark;
                    if (mt.IsSemester())
                    {
                        neededMark = type => type.IsSemester();
                    }
                    else if (mt.IsTrimestr())
                    {
                        neededMark = type => type.IsTrimestr();
                    }
                    else if (mt.IsQuarter())
                    {
                        neededMark = type => type.IsQuarter();
                    }
                    else
                        continue;

                    yield return mark;
                }
                else if (neededMark(mark.MarkType.StandardMark))
                {
                    yield return mark;
                }
            }   
        }

        /// <summary>
        /// Lazily returns only the standard marks whose type is a final mark.
        /// </summary>
        public static IEnumerable<StudentMark> Itog(this IEnumerable<StudentMark> src)
        {
            IEnumerable<StudentMark> standards = src.Standard();

            foreach (var mark in standards)
            {
                if (mark.MarkType.StandardMark.IsItog())
                    yield return mark;
            }
        }

        /// <summary>
        /// Перечень отсортированных оценок в соответствии с переченем типов оценок 
        /// заданным Министерством образования
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static IEnumerable<StudentMark> SortByMarkType(this IEnumerable<StudentMark> src)
        {
            // The order comes from StandardMarkTypeComparer, not from the enum's numeric values;
            // OrderBy is stable, so marks of equal type keep their input order.
            return src.OrderBy(mark => mark.MarkType.StandardMark, new StandardMarkTypeComparer());
        }
    }
}
