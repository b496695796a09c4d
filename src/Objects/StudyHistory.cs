/*
 * Entities for a school's curriculum and calendar: StudyPlan ties an Ou to a StudyYear,
 * StudyPlanForClass describes one class type's plan with its subject hours, StudyYear maps a
 * starting year to a Period, and Subject carries names, a code and a subject group. StudyYear and
 * Subject convert to DTOs, and Subject also reads its names and group back from a DTO.
 */
using System;
using System.Collections.Generic;
using Contracts;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.Utils;

namespace DB.Objects
{
    /// <summary>
    /// Учебный план школы
    /// </summary>
    [RussianNamesAttribute("Учебный план", "")]
    [System.SerializableAttribute]
    public class StudyPlan : StuderObject
    {
        /// <summary>
        /// A plan belongs to one school and one study year; the per-class plans point back to it
        /// through StudyPlanForClass.StudyPlan.
        /// </summary>
        [RussianNamesAttribute("ОУ")]
        public virtual Ou Ou { get; set; }

        [RussianNamesAttribute("Учебный год")]
        public virtual StudyYear StudyYear { get; set; }
    }

    [RussianNamesAttribute("Школьный учебный план на класс", "")]
    public class StudyPlanForClass : VersionedStuderObject
    {
        [RussianNamesAttribute("Текст", "")]
        public virtual string Text { get; set; }

        [RussianNamesAttribute("Краткий текст", "")]
        public virtual string ShortText { get; set; }

        [RussianNamesAttribute("Тип класса", "")]
        public virtual ClassType ClassType { get; set; }

        [RussianNamesAttribute("пятидневка", "")]
        public virtual bool IsFiveDaysWeek { get; set; }

        [RussianNamesAttribute("тип класса в федеральном плане", "")]
        public virtual ClassTypeInFederalPlan ClassTypeInFederalPlan { get; set; }

        [RussianNamesAttribute("Учебный план")]
        public virtual StudyPlan StudyPlan { get; set; }

        [RussianNamesAttribute("Учбеные часы")]
        public virtual IList<SubjectHours> SubjectHourses { get; set; }
    }

    /// <summary>
    /// Учебный год
    /// </summary>
    [RussianNamesAttribute("Учебный год", "")]
    public class StudyYear : StuderObject
    {
        /// <summary>
        /// Номер года 2011 => 2011/2012
        /// </summary>
        [RussianNamesAttribute("Год", "")]
        public virtual int YearNumber { get; set; }

        [RussianNamesAttribute("Период", "")]
        public virtual Period Period { get; set; }
        
        /// <summary>
        /// Дата для формирования отчетов по образованию ГосРеформы
        /// </summary>
        public virtual DateTime GosReportDate
        {
            // Computed on every read from YearNumber by a shared utility. Nothing is stored, so
            // changing YearNumber changes this date too.
            get { return Contracts.Utils.Utils.GosReportDate(YearNumber); }
        }

        public override string ToString()
        {
            // A start year of 2011 is shown as "2011/2012".
            return string.Format("{0}/{1}", YearNumber, YearNumber + 1);
        }

        public virtual DtoStudyYear ToDto()
        {
            // Both Period dates must be set, because their nullable Value is read when building
            // the DTO.
            return new DtoStudyYear(this.Id, this.YearNumber, this.Period.BeginDate.Value, this.Period.EndDate.Value);
        }
    }

    /// <summary>
    /// Предмет
    /// </summary>
    [RussianNamesAttribute("Предмет", "")]
    public class Subject : VersionedStuderObject
    {
        /// <summary>
        /// Имя предмета
        /// </summary>
        [RussianNamesAttribute("Текст", "")]
        public virtual string Text { get; set; }

        /// <summary>
        /// укороченное имя предмета
        /// </summary>
        [RussianNamesAttribute("Краткий текст", "")]
        public virtual string ShortText { get; set; }

        [RussianNamesAttribute("Код", "")]
        public virtual long InnerId { get; set;  }

        [RussianNamesAttribute("ИД школы вводившей предмет", "")]
        public virtual long? OuId { get; set;  }

        /// <summary>
        /// Группа предметов.
        /// </summary>
        [RussianNamesAttribute("Группа предметов")]
        public virtual GroupSubject GroupSubject { get; set; }

        /// <summary>
        /// Only the group, id and both names reach the DTO. InnerId and OuId are not carried over,
        /// and Text goes into the DTO's Subject field.
        /// </summary>
        public virtual DtoSubject ToDtoSubject()
        {
            return new DtoSubject
                       {
                           GroupSubject = GroupSubject, 
                           Id = Id,
                           Subject = Text, 
                           ShortText = ShortText, 
                       };
        }

        /// <summary>
        /// The reverse of ToDtoSubject: Id, InnerId and OuId stay as they are, so updating from a
        /// DTO cannot move a subject to another code or school.
        /// </summary>
        public virtual void UpdateFromDto(DtoSubject dto)
        {
            GroupSubject = dto.GroupSubject;
            Text = dto.Subject;
            ShortText = dto.ShortText;
        }
        
        /// <summary>
        /// Holds only compile-time constants grouped in nested structs. Values restart in each
        /// group (Izo and En are both 0), so a value is only meaningful together with its group.
        /// </summary>
        public struct InnerIdValue
        {
            public struct Art
            {
                public const long Izo = 0;
                public const long Music = 1;
            }
            public struct ForeignLanguages
            {
                public const long En = 0;
                public const long De = 1;
                public const long Fr = 2;
            }
            public struct RFlanguages
            {
                public const long Russian = 1;
            }
        }
    }
}
