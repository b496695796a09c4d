/*
 * Persisted school class: grade (ClassType), letter, open period, study plan, schedule, education
 * form, class master, language, shift, load limits and more. Period and Letter never return null:
 * Period creates and stores an empty Period on first read, and Letter falls back to empty text, so
 * Text and the DTO builders can use them directly. Several DTO views come from one object: a
 * schedule view with a textual study form, two UpdateFromDto overloads that each write a different
 * subset of fields, a summary DtoSchoolClass, and a pad view that adds a student count.
 */
using Contracts;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.OuPassport;
using Contracts.DTO.SchoolClass;
using Contracts.Utils;
using System.Collections.Generic;

namespace DB.Objects
	{
	/// <summary>
	/// Класс
	/// </summary>
	[RussianNames("Класс")]
	public class SchoolClass : VersionedStuderObject
		{
		private Period period;
		private string letter;

		/// <summary>
		/// Период, в который класс открыт
		/// </summary>
		[RussianNames("Период, в который класс открыт")]
		public virtual Period Period
			{
			// Lazy creation: the first read of a null period stores a new Period in the field.
			// Later reads return that same instance, so changes made through it stay with the
			// class.
			get
			    {
			    if (period == null)
			        period = new Period();
			    return period;
			    }
			set
			    {
			    period = value;
			    }
			}


        /// <summary>
        /// Буква
        /// </summary>
        [RussianNames("Буква")]
        public virtual string Letter 
			{
			// A null letter reads as empty text, so Text for a class without a letter is just the
			// grade number.
			get { return letter ?? ""; }
			set { letter = value; }
			}

        /// <summary>
        /// Учебный план
        /// </summary>
        [RussianNames("Учебный план")]
        public virtual StudyPlan StudyPlan { get; set; }

        /// <summary>
        /// Учебных часов в неделю
        /// </summary>
        [RussianNames("Учебных часов в неделю")]
        public virtual int HoursPerWeek { get; set; }

        /// <summary>
        /// Тип коррекционного класса
        /// </summary>
        [RussianNames("Тип коррекционного класса")]
        public virtual CorrectionClassType? CorrectionType { get; set; }

        /// <summary>
        /// Класс компенсирующего обучения
        /// </summary>
        [RussianNames("Класс компенсирующего обучения")]
        public virtual bool Compensatory { get; set; }

        /// <summary>
        /// Тип класса
        /// </summary>
        [RussianNames("Тип класса")]
        public virtual ClassType ClassType { get; set; }

        /// <summary>
        /// Программа обучения класса
        /// </summary>
        [RussianNames("Программа обучения класса")]
        public virtual StudyingSchedule? StudyingSchedule { get; set; }

        /// <summary>
        /// Форма обучения
        /// </summary>
        [RussianNames("Форма обучения")]
        public virtual EducationFormType EducationFormType { get; set; }

        /// <summary>
        /// Тип выпуска
        /// </summary>
        [RussianNames("Тип выпуска")]
        public virtual GraduateType GraduateType { get; set; }

        /// <summary>
        /// Классный руководитель
        /// </summary>
        [RussianNames("Классный руководитель")]
        public virtual Worker ClassMaster { get; set; }

        /// <summary>
        /// Тип классного руководства
        /// </summary>
        [RussianNames("Тип классного руководства")]
        public virtual ClassMasterType ClassMasterType { get; set; }

		/// <summary>
		/// Язык обучения
		/// </summary>
		[RussianNames("Язык обучения")]
        public virtual LanguageType Language { get; set; }


        /// <summary>
        /// Смена
        /// </summary>
        [RussianNames("Смена")]
		public virtual SmenaType Smena { get; set; }


		/// <summary>
		/// УКП
		/// </summary>
		[RussianNames("УКП")]
		public virtual Ukp Ukp { get; set; }

        /// <summary>
        /// Минимальная нагрузка для ученика в классе
        /// </summary>
        [RussianNames("Минимальная нагрузка для ученика в классе")]
        public virtual int MinLoad { get; set;}

        /// <summary>
        /// Максимальная нагрузка для ученика в классе
        /// </summary>
        [RussianNames("Максимальная нагрузка для ученика в классе")]
        public virtual int MaxLoad { get; set; }

        /// <summary>
        /// Тип оценивания
        /// </summary>
        [RussianNames("Тип оценивания")]
		public virtual StudyPeriodType StudyPeriodType { get; set; }

		/// <summary>
		/// Профиль класса
		/// </summary>
		[RussianNames("Профиль класса")]
		public virtual ClassProfileType ClassProfileType { get; set; }

		/// <summary>
		/// Текст - 11 Б
		/// </summary>
		public virtual string Text { get { return string.Format("{0}{1}",(int)ClassType, Letter); } }

			/// <summary>
			/// Applies only the schedule and graduation type; every other class attribute is left
			/// as it is.
			/// </summary>
			public virtual void UpdateFromDto(DtoSchoolClassStudyingShedule dto)
			{
			StudyingSchedule = dto.Schedule;
			GraduateType = dto.GraduateType;
			}

            public virtual DtoSchoolClassStudyingShedule ToDtoSchoolClassStudyingShedule()
                {
                // Text is the integer value of ClassType followed by Letter; for example, a
                // ClassType with value 11 and letter "Б" gives "11Б".
                var dto = new DtoSchoolClassStudyingShedule(Id,
                                                            Text, 
                                                            StudyingSchedule,
                                                            ClassType);

                // Stays empty when the education form is none of the four handled values and the
                // class is not compensatory.
                string schoolClassStudyingType = string.Empty;

                // Compensatory takes precedence over the education form, so a compensatory evening
                // class is reported as "Компенсирующая" rather than by its form.
                if(Compensatory)
                    schoolClassStudyingType = "Компенсирующая";
                else
                    {
                    switch(EducationFormType)
                        {
                        case EducationFormType.Day: schoolClassStudyingType = "Дневная"; break;
                        case EducationFormType.Evening: schoolClassStudyingType = "Вечерняя очная"; break;
                        case EducationFormType.ExtramuralEvening: schoolClassStudyingType = "Вечерняя заочная"; break;
                        case EducationFormType.ExtramuralOutdoor: schoolClassStudyingType = "Вечернаяя очно-заочная"; break;
                        }
                    }

                dto.SchoolClassStudyType = schoolClassStudyingType;

                dto.GraduateType = GraduateType;

                return dto;
                }

            public virtual void UpdateFromDto(DtoNewSchoolClass dto)
                {
                Letter = dto.Letter;
                // ClassType is nullable in the DTO but required here; it is checked before .Value,
                // which would throw InvalidOperationException if there were no value.
                KAssert.IsNotNull(dto.ClassType);
                ClassType = dto.ClassType.Value;
                StudyingSchedule = dto.Schedule;
                // dto.Properties must not be null, since every remaining field is read from it.
                // Unlike the schedule overload, this one does not set GraduateType.
                ClassMasterType = dto.Properties.ClassMasterType;
                CorrectionType = dto.Properties.CorrectionClassType;
                EducationFormType = dto.Properties.EducationFormType;
                Compensatory = dto.Properties.IsCompensatoryClass;
                Language = dto.Properties.Language;
                Smena = dto.Properties.SmenaType;
                }

		/// <summary>
		/// Summary view holding Id, grade and letter, plus education form, correction type and
		/// profile.
		/// </summary>
		public virtual DtoSchoolClass ToDtoSchoolClass()
			{
			return 
                new DtoSchoolClass(Id, ClassType, Letter)
				{
					EducationFormType = EducationFormType,
					CorrectionType = CorrectionType,
					ClassProfileType = ClassProfileType
				};
			}

		/// <summary>
		/// Wraps the summary view together with a student count supplied by the caller; the count
		/// is not computed here.
		/// </summary>
		public virtual DtoSchoolClassPad ToDtoSchoolClassPad(long studentCount)
			{
			return new DtoSchoolClassPad(ToDtoSchoolClass(), studentCount);
			}
		}
	}
