/*
 * Groups SchoolClass records under one class type and one study plan. ToDto converts each class
 * one by one into DtoClassComplect, and UpdateFromDto refreshes the scalar fields from that DTO.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.SchoolClass;

namespace DB.Objects
{
    [RussianNames("Класс комплект", "")]
    public class ClassComplect : VersionedStuderObject
    {
        [RussianNames("Классы", "")]
        public virtual IList<SchoolClass> Classes { get; set; }

        [RussianNames("Название", "")]
        public virtual string Text { get; set; }

        [RussianNames("Тип класса", "")]
        public virtual ClassType ClassType { get; set; }

        [RussianNames("Учебный план", "")]
        public virtual StudyPlan StudyPlan { get; set; }

        /// <summary>
        /// Classes stays null here, and ToDto calls Select on it, so Classes must be assigned
        /// before any conversion.
        /// </summary>
        public ClassComplect()
        {
            
        }

        public ClassComplect(ClassType classType, StudyPlan studyPlan, string text)
        {
            ClassType = classType;
            StudyPlan = studyPlan;
            Text = text;
        }

        public virtual DtoClassComplect ToDto()
        {
            // StudyPlan is not part of the DTO.
            var dto = new DtoClassComplect
                          {
                              Id = Id,
                              ClassType = ClassType,
                              Name = Text,
                              Version = Version,
                              DtoSchoolClasses = Classes.Select(t => t.ToDtoSchoolClass()).ToList()
                          };
            return dto;
        }

        public virtual void UpdateFromDto(DtoClassComplect dto)
        {
            // Id and Version are also taken from the DTO, and StudyPlan is left unchanged. The
            // DTO's class list is not read: Classes becomes a new empty list.
            Id = dto.Id;
            ClassType = dto.ClassType;
            Text = dto.Name;
            Version = dto.Version;
            Classes = new List<SchoolClass>();
        }
    }
}
