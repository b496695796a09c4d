/*
 * Describes study alongside work: place type, college, speciality, course, entry year and prior
 * education, each stored in a private field behind a virtual property. The DtoPartTimeStudying
 * method exports these fields plus Id. UpdateFromDto imports the same six fields and leaves Id
 * unchanged.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
{
	/// <summary>
	/// Обучение без отрыва от производства
	/// </summary>
	[RussianNames("Обучение без отрыва от производства", "")]
	public class PartTimeStudying : VersionedStuderObject
	{
		private PostGraduateEducationType studyingIn;
		private String collegeName;
		private String speciality;
		/// <summary>
		/// Course and entry year are nullable, and a null passes unchanged through both DTO
		/// directions.
		/// </summary>
		private int? course;
		private int? enteringYear;
		private EducationType? educationBefore;

		[RussianNames("Место учебы", "")]
		public virtual PostGraduateEducationType StudyingIn
		{
			get { return studyingIn; }
			set { studyingIn = value; }
		}

		[RussianNames("Название учебного заведения", "")]
		public virtual String CollegeName
		{
			get { return collegeName; }
			set { collegeName = value; }
		}

		[RussianNames("специальность", "")]
		public virtual String Speciality
		{
			get { return speciality; }
			set { speciality = value; }
		}

		[RussianNames("курс", "")]
		public virtual int? Course
		{
			get { return course; }
			set { course = value; }
		}

		[RussianNames("год поступления", "")]
		public virtual int? EnteringYear
		{
			get { return enteringYear; }
			set { enteringYear = value; }
		}

		[RussianNames("Образование до поступление", "")]
		public virtual EducationType? EducationBefore
		{
			get { return educationBefore; }
			set { educationBefore = value; }
		}

		/// <summary>
		/// Joins the college name and speciality with a comma and no space, for example
		/// "College,Physics". A null part formats as empty text, giving ",Physics".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0},{1}", CollegeName, Speciality);
		}

		/// <summary>
		/// Although it is named like a type, this method builds a new DTO on each call and includes
		/// Id.
		/// </summary>
		public virtual DtoPartTimeStudying DtoPartTimeStudying()
		{
			return new DtoPartTimeStudying()
			       	{
			       		CollegeName = CollegeName,
			       		Course = Course,
			       		EducationBefore = EducationBefore,
			       		EnteringYear = EnteringYear,
			       		Speciality = Speciality,
			       		StudyingIn = StudyingIn,
			       		Id = Id
			       	};
		}

		/// <summary>
		/// Overwrites the six data fields, nulls included. Id is not read from the DTO.
		/// </summary>
		public virtual void UpdateFromDto(DtoPartTimeStudying dto)
		{
			CollegeName = dto.CollegeName;
			Course = dto.Course;
			EducationBefore = dto.EducationBefore;
			EnteringYear = dto.EnteringYear;
			Speciality = dto.Speciality;
			StudyingIn = dto.StudyingIn;
		}
	}
}
