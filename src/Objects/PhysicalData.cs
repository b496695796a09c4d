/*
 * Persisted record of one dated physical-health check for a student: height, weight, and
 * categorised assessments of vision, hearing, bearing, speech, health group and PE group.
 * ToDtoPhysicalData copies these values and Id into a DtoPhysicalData, and UpdateFromDto writes
 * the same set back, so the two methods mirror each other. Neither direction carries Student, so
 * the owning student must be set separately.
 */
using System;
using Contracts;
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
	{
	/// <summary>
	/// Физические данные
	/// </summary>
	[RussianNames("Физические данные")]
	public class PhysicalData : VersionedStuderObject
		{
		/// <summary>
		/// Дата проверки
		/// </summary>
		[RussianNames("Дата проверки")]
		public virtual DateTime? InspectionDate { get; set; }

		/// <summary>
		/// Ученик
		/// </summary>
		public virtual Student Student { get; set; }

		/// <summary>
		/// Рост
		/// </summary>
		[RussianNames("Рост (см)")]
		public virtual int Height { get; set; }

		/// <summary>
		/// Вес
		/// </summary>
		[RussianNames("Вес (кг)")]
		public virtual int Weight { get; set; }

		/// <summary>
		/// Зрение
		/// </summary>
		[RussianNames("Зрение")]
		public virtual VisionType Vision { get; set; }

		/// <summary>
		/// Хронические заболевания
		/// </summary>
		[RussianNames("Хронические заболевания")]
		public virtual bool HasChronicalDecease { get; set; }

		/// <summary>
		/// Группа здоровья
		/// </summary>
		[RussianNames("Группа здоровья")]
		public virtual HealthGroupType HealthGroup { get; set; }

		/// <summary>
		/// Группа по физкультуре
		/// </summary>
		[RussianNames("Группа по физкультуре")]
		public virtual PTLessonGroupType PTLessonGroup { get; set; }

		/// <summary>
		/// Слух
		/// </summary>
		[RussianNames("Слух")]
		public virtual HearingType Hearing { get; set; }

		/// <summary>
		/// Осанка
		/// </summary>
		[RussianNames("Осанка")]
		public virtual BearingType Bearing { get; set; }

		/// <summary>
		/// Дефекты речи
		/// </summary>
		[RussianNames("Дефекты речи")]
		public virtual SpeechDefectType SpeechDefect { get; set; }

		/// <summary>
		/// Gives "height, weight" with no units; for example, 172 and 65 give "172, 65".
		/// </summary>
		public override string ToString()
			{
			return string.Format("{0}, {1}", Height, Weight);
			}

		public virtual Contracts.DTO.DtoPhysicalData ToDtoPhysicalData()
			{
			// The arguments are positional and must follow the DtoPhysicalData constructor's
			// parameter order; Student is not passed.
			return new Contracts.DTO.DtoPhysicalData(Id, InspectionDate, Height, Weight, Vision,
			                                         HasChronicalDecease, HealthGroup, PTLessonGroup,
			                                         Hearing, Bearing, SpeechDefect);
			}

		public virtual void UpdateFromDto(Contracts.DTO.DtoPhysicalData dto)
			{
			// The DTO's Date becomes InspectionDate. Id and Student are left unchanged, so this
			// updates an existing record in place. A null dto throws NullReferenceException on
			// this first read.
			InspectionDate = dto.Date;
			Height = dto.Height;
			Weight = dto.Weight;
			Vision = dto.Vision;
			HasChronicalDecease = dto.HasChronicalDecease;
			HealthGroup = dto.HealthGroupType;
			PTLessonGroup = dto.PtLessonGroupType;
			Hearing = dto.HearingType;
			Bearing = dto.BearingType;
			SpeechDefect = dto.SpeechDefectType;
			}
		}
	}
