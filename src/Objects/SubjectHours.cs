/*
 * Holds the hours assigned to one group subject within a class study plan, split into three
 * components, together with the lessons linked to it, and converts to and from DtoSubjectHours.
 */
using System.Collections.Generic;
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudyPlan;

namespace DB.Objects
{
    /// <summary>
    /// Нагрузка по предмету
    /// </summary>
    [RussianNames("Часы по предмету", "")]
    public class SubjectHours : VersionedStuderObject
    {
        [RussianNames("Предмет", "")]
        public virtual GroupSubject GroupSubject { get; set; }

        [RussianNames("Часов федеральной компоненты", "")]
        public virtual double HoursFederal { get; set; }

        [RussianNames("Часов региональной компоненты", "")]
        public virtual double HoursRegional { get; set; }

        [RussianNames("Часов школьной компоненты", "")]
        public virtual double HoursOu { get; set; }

        [RussianNames("Учебный план класса")]
        public virtual StudyPlanForClass StudyPlan { get; set; }

        [RussianNames("Занятия")]
        public virtual IList<Lesson> Lessons { get; set; }

        /// <summary>
        /// Computed on each read and not stored, so it always follows the three parts; for example,
        /// 2 federal, 1.5 regional and 0.5 school hours give 4.
        /// </summary>
        public virtual double HoursSum { get { return HoursFederal + HoursOu + HoursRegional; } }

        public SubjectHours()
        {
            Lessons = new List<Lesson>();
        }

        /// <summary>
        /// Copies only the subject and the three hour values. StudyPlan, Lessons and Id are left
        /// unchanged, and a null dto changes nothing.
        /// </summary>
        public virtual void UpdateFromDto(DtoSubjectHours dto)
        {
            if (dto == null) return;
            GroupSubject = dto.GroupSubject.Value;
            HoursFederal = dto.HoursFederal;
            HoursRegional = dto.HoursRegional;
            HoursOu = dto.HoursOu;
        }

        /// <summary>
        /// Reads ClassType through StudyPlan, so StudyPlan must be set before this is called.
        /// </summary>
        public virtual DtoSubjectHours ToDtoSubjectHours()
        {
            return new DtoSubjectHours(Id, StudyPlan.ClassType, GroupSubject, HoursFederal, HoursRegional, HoursOu);
        }
    }
}
