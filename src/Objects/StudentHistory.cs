/*
 * Student is a persisted learner record. Each of its properties carries a Russian display name
 * through RussianNamesAttribute, and together they link the person, family, addresses, documents,
 * parents and school-life lists. Data comes in through the two UpdateFromDto overloads, which
 * rebuild Person and Documents from new-student or new-preschooler input. It goes out through
 * ToDtoStudent and ToDtoStudentBaseGridItem, which copy a few fields for lists and grids. Both
 * output methods and ToString dereference Person, so it must be set before they are called.
 * StudentBonusOrder extends StudentOrder with the motive, kind and grounds of a student reward.
 */
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudersPad;
using DB.Objects.Orders.StudentOrders;
using System;
using System.Collections.Generic;

namespace DB.Objects
{
    /// <summary>
    /// Ученик
    /// </summary>
    [RussianNamesAttribute("Ученик", "")]
    public class Student : OuOwned
    {
        /// <summary>
        /// КИАСУО код
        /// </summary>
        [RussianNamesAttribute("Код по КИАСУО")]
        public virtual string KiasuoCode { get; set; }

        /// <summary>
        /// Гражданство
        /// </summary>
        [RussianNamesAttribute("гражданство", "")]
        public virtual CitizenshipType Citizenship { get; set; }

        /// <summary>
        /// Группа дошкольника (если имеется)
        /// </summary>
        [RussianNamesAttribute("Группа дошкольника")]
        public virtual string KinderGroup { get; set; }

        /// <summary>
        /// Является ли данный ученик дошкольником (интегт тоже дошкольник)
        /// </summary>
        [RussianNamesAttribute("Дошкольник")]
        public virtual bool IsKinder { get; set; }

        /// <summary>
        /// Связанная с ним семья
        /// </summary>
        [RussianNamesAttribute("Семья")]
        public virtual Family Family { get; set; }

        /// <summary>
        /// Особенности развития (физические и психические)
        /// </summary>
        [RussianNamesAttribute("Особенности развития")]
        public virtual Deviation Deviation { get; set; }

        /// <summary>
        /// Сиротство
        /// </summary>
        [RussianNamesAttribute("Сиротство")]
        public virtual Orphan Orphan { get; set; } 

        /// <summary>
        /// Деятельность после окончания основной школы
        /// </summary>
        [RussianNamesAttribute("Деятельность после выпуска из основной школы")]
        public virtual AfterSchool AfterBasicSchoolActivity { get; set; }

        /// <summary>
        /// Деятельность после окончания полной школы
        /// </summary>
        [RussianNamesAttribute("Деятельность после выпуска из полной средней школы")]
        public virtual AfterSchool AfterFullSchoolActivity { get; set; }

        /// <summary>
        /// Деятельность после окончания школы для детей с ограниченными
        /// возможностями здоровья
        /// </summary>
        [RussianNamesAttribute("Деятельность после выпуска из коррекционной школы")]
        public virtual AfterSchool AfterCorrectionSchoolActivity { get; set; }

        /// <summary>
        /// Человек
        /// </summary>
        [RussianNamesAttribute("Человек")]
        public virtual Person Person { get; set; }

        /// <summary>
        /// Родной язык
        /// </summary>
        [RussianNamesAttribute("Родной язык")]
        public virtual LanguageType NativeLanguage { get; set; }

        /// <summary>
        /// Номер временной личной карты (если продублировано в регионе)
        /// </summary>
        [RussianNamesAttribute("Номер временной личной карты")]
        public virtual string TmpPersonalNumber { get; set; }

        /// <summary>
        /// Идентификатор ОУ в котором добавлен ученик
        /// </summary>
        [RussianNamesAttribute("ИД ОУ")]
        public virtual long? OuId { get; set; }
        
        /// <summary>
        /// Страховой полис ученика (если он имеется у ученика)
        /// </summary>
        [RussianNamesAttribute("Страховка")]
        public virtual MedicalInsurance MedicalInsurance { get; set; }

        /// <summary>
        /// Домашний адрес (по фактическому проживанию)
        /// </summary>
        [RussianNamesAttribute("Адрес домашний (по фактическому проживанию)")]
        public virtual Address LiveAddress { get; set; }

        /// <summary>
        /// Домашний адрес (по прописке)
        /// </summary>
        [RussianNamesAttribute("Адрес домашний (по прописке)")]
        public virtual Address RegAddress { get; set; }

        /// <summary>
        /// Документы ученика системы
        /// </summary>
        [RussianNamesAttribute("Документы")]
        public virtual IDictionary<DocumentType, StudentDocument> Documents { get; set; }

        /// <summary>
        /// Контакты ученика
        /// </summary>
        [RussianNamesAttribute("Контакты")]
        public virtual IList<StudentContact> Contacts { get; set; }
        
        /// <summary>
        /// Достижения ученика
        /// </summary>
        [RussianNamesAttribute("Достижения")]
        public virtual IList<Achievement> Achievements { get; set; }

        /// <summary>
        /// Награды ученика
        /// </summary>
        [RussianNamesAttribute("Награды")]
        public virtual IList<Award> Awards { get; set; }

        /// <summary>
        /// Внеклассная деятельность учащегося
        /// </summary>
        [RussianNamesAttribute("Внеклассная деятельность")]
        public virtual IList<OutClassActivity> OutClassActivities { get; set; }

        /// <summary>
        /// История антропометрических данных ученика 
        /// </summary>
        [RussianNamesAttribute("Физические данные")]
        public virtual IList<PhysicalData> PhysicalData { get; set; }

        /// <summary>
        /// Родители учащегося
        /// </summary>
        /// 
        [RussianNamesAttribute("Родители")]
        public virtual IDictionary<ParentType, Parent> Parents { get; set; }

        /// <summary>
        /// Тип на период кэширования в рамках одного щапроса
        /// </summary>
        [RussianNamesAttribute("Временный тип класса")]
        public virtual ClassType? TempClassType { get; set; }

        /// <summary>
        /// Plain flag with no logic of its own; neither UpdateFromDto overload sets it, so it keeps
        /// whatever value it already had.
        /// </summary>
        [RussianNamesAttribute("Ученик на подвозе")]
        public virtual bool TravellStudent { get; set; }

        /// <summary>
        /// Like TravellStudent, both UpdateFromDto overloads leave this flag untouched.
        /// </summary>
        [RussianNamesAttribute("Бесплатное питание")]
        public virtual bool IsFreeFood { get; set; }

        /// <summary>
        ///     Код в региональной базе ЕГЭ
        /// </summary>
        [RussianNamesAttribute("Код в региональной базе ЕГЭ")]
        public virtual string EgeUid { get; set; }

        /// <summary>
        /// The only property of Student without a RussianNamesAttribute display name.
        /// </summary>
        public virtual XmlProperties XmlProperties { get; set; }

        #region Convert functions

        /// <summary>
        /// Fills a preschooler's core data from the new-preschooler form. Person and Documents are
        /// replaced by new objects rather than edited, so the earlier person reference and every
        /// earlier document entry are dropped. The DTO's Sex and DocumentType must be set, because
        /// reading Value of an empty nullable throws InvalidOperationException. IsKinder is not set
        /// here.
        /// </summary>
        public virtual void UpdateFromDto(DtoNewKinder dtoNewStudent)
        {
            Person = new Person
                         {
                             BirthDate = dtoNewStudent.Birthdate,
                             BirthPlace = dtoNewStudent.Birthplace,
                             Fio = new Fio(dtoNewStudent.Family, dtoNewStudent.Name, dtoNewStudent.Surname),
                             Sex = dtoNewStudent.Sex.Value
                         };
            // Documents ends up with exactly one entry. Its key is the same document type that is
            // passed into the StudentDocument, so after this call the key and the document's
            // DocType always agree.
            Documents = new Dictionary<DocumentType, StudentDocument>
                            {
                                {
                                    dtoNewStudent.DocumentType.Value,
                                    new StudentDocument(dtoNewStudent.DocumentSeria, dtoNewStudent.DocumentNumber,
                                                        dtoNewStudent.DocumentGivenDate, dtoNewStudent.DocumentGivenBy,
                                                        dtoNewStudent.DocumentType.Value)
                                }
                            };
            Citizenship = dtoNewStudent.Citizenship;
            NativeLanguage = dtoNewStudent.LanguageType;
            // The DTO's LkNumber becomes the temporary personal-card number.
            TmpPersonalNumber = dtoNewStudent.LkNumber;
            // A preschooler has no class type, so the per-request class type is cleared rather
            // than keeping a value from before.
            TempClassType = null;
            // Only this overload sets KinderGroup; the school-student overload leaves it
            // unchanged.
            KinderGroup = dtoNewStudent.Group;
        }

        /// <summary>
        /// Does the same rebuild of Person and a single-entry Documents as the preschooler
        /// overload, but for a school student, recording a class type instead of a group. The DTO's
        /// Sex, DocumentType and ClassType must all be set.
        /// </summary>
        public virtual void UpdateFromDto(DtoNewStudent dtoNewStudent)
        {
            Person = new Person
                         {
                             BirthDate = dtoNewStudent.Birthdate,
                             BirthPlace = dtoNewStudent.Birthplace,
                             Fio = new Fio(dtoNewStudent.Family, dtoNewStudent.Name, dtoNewStudent.Surname),
                             Sex = dtoNewStudent.Sex.Value
                         };
            Documents = new Dictionary<DocumentType, StudentDocument>
                            {
                                {
                                    dtoNewStudent.DocumentType.Value,
                                    new StudentDocument(dtoNewStudent.DocumentSeria, dtoNewStudent.DocumentNumber,
                                                        dtoNewStudent.DocumentGivenDate, dtoNewStudent.DocumentGivenBy,
                                                        dtoNewStudent.DocumentType.Value)
                                }
                            };
            Citizenship = dtoNewStudent.Citizenship;
            NativeLanguage = dtoNewStudent.LanguageType;
            TmpPersonalNumber = dtoNewStudent.LkNumber;
            // ClassType.Value throws if the form has no class type. The result goes into
            // TempClassType, which its own comment describes as cached only within one request.
            TempClassType = dtoNewStudent.ClassType.Value;
        }

        public virtual DtoStudent ToDtoStudent()
        {
            // Delegates to the filling overload with a fresh DTO, so every field that overload
            // does not set keeps its default.
            return ToDtoStudent(new DtoStudent());
        }

        /// <summary>
        /// Writes five fields into the given DTO and returns that same instance, leaving its other
        /// fields untouched so a caller can prefill or reuse it. The name comes from
        /// Person.LongFio, whereas the grid item passes Person.Fio.
        /// </summary>
        public virtual DtoStudent ToDtoStudent(DtoStudent dtoStudent)
        {
            dtoStudent.BirthDate = Person.BirthDate;
            dtoStudent.Fio = Person.LongFio;
            dtoStudent.KiasuoCode = KiasuoCode;
            dtoStudent.Sex = Person.Sex;
            dtoStudent.StudentId = Id;
            return dtoStudent;
        }

        #endregion

        /// <summary>
        /// Builds a grid row from the student's id, KIASUO code, name components and birth date,
        /// plus a disability flag computed below.
        /// </summary>
        public virtual DtoStudentBaseGridItem ToDtoStudentBaseGridItem()
        {
            bool isDisabilities = false;
            // Either level can be missing: with no Deviation, or no Development value, the flag
            // stays false. For example, Development equal to Correction gives true, and any other
            // value gives false.
            if (Deviation != null)
            {
                if (Deviation.Development != null)
                    isDisabilities = Deviation.Development.Value == DevelopmentDeviationType.Correction;
            }
            return new DtoStudentBaseGridItem(Id, KiasuoCode, Person.Fio, "111", true, Person.BirthDate, isDisabilities);
        }

        public override string ToString()
        {
            // Returns the long name; Person must be set, as for the DTO conversions.
            return string.Format("{0}",Person.LongFio);
        }
    }
}

namespace DB.Objects.Orders.StudentOrders
{
    /// <summary>
    /// Reward order for a student. On top of StudentOrder it keeps the free-text motive and
    /// grounds, plus the StudentBonusType of the reward.
    /// </summary>
    [RussianNamesAttribute("Приказ о поощрении учащегося")]
    public class StudentBonusOrder : StudentOrder
    {
        /// <summary>
        /// мотив награждения
        /// </summary>
        [RussianNamesAttribute("мотив награждения", "")]
        public virtual string Motivation { get; set; }

        /// <summary>
        /// тип поощрения
        /// </summary>
        [RussianNamesAttribute("тип поощрения", "")]
        public virtual StudentBonusType BonusType { get; set; }

        /// <summary>
        /// основание
        /// </summary>
        [RussianNamesAttribute("основание", "")]
        public virtual string Reason { get; set; }
    }
}
