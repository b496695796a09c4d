/*
 * Links a parent type and education level to a Person, and converts the person's name, birth date
 * and sex to and from DtoParent.
 */
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudentCard;

namespace DB.Objects
{
	[RussianNames("Родитель ученика", "")]
	public class Parent : VersionedStuderObject
	{
		[RussianNames("Тип родителя")]
		public virtual ParentType ParentType { get; set; }

		[RussianNames("Образование")]
		public virtual EducationType? Education { get; set; }

		[RussianNames("Человек")]
		public virtual Person Person { get; set; }

		/// <summary>
		/// Person must be set, because its fields are read directly.
		/// </summary>
		public virtual DtoParent ToDtoParent()
		{
			return new DtoParent(Person.Fio, Person.BirthDate, Education, Person.Sex);
		}

		/// <summary>
		/// A missing Person is created around the dto.Fio reference itself. An existing Person gets
		/// a new Fio with the three name parts copied, or left empty when dto.Fio is null. In both
		/// cases, birth date, sex and education are then overwritten.
		/// </summary>
		public virtual void UpdateFromDto(DtoParent dto)
		{
			if (Person == null) Person = new Person(dto.Fio);
			else
			{
				Person.Fio = new Fio();
				if (dto.Fio != null)
				{
					Person.Fio.Family = dto.Fio.Family;
					Person.Fio.Name = dto.Fio.Name;
					Person.Fio.Surname = dto.Fio.Surname;
				}
			}
			Person.BirthDate = dto.BirthDate;
			Person.Sex = dto.Sex;
			Education = dto.EducationType;
		}
	}
}
