/*
 * Records one extracurricular activity of a student: its date, group name, kind and place, each
 * kept in a private field behind a virtual property. ToDtoOutClassActivity packs these with Id
 * into a DTO, and UpdateFromDto copies them back without touching Id.
 */
using System;

using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
	[RussianNames("Внекласная Деятельность", "содержит данные о внеклассной деятельности ученика чем в какой области занимался каких результатов достиг")]
	public class OutClassActivity : VersionedStuderObject
	{
		private DateTime? activityDate;
		private String activityGroupName;
		private OutClassActivityType activity;
		private OutClassActivityPlaceType activityPlace;

		[RussianNames("Дата", "")]
		public virtual DateTime? ActivityDate
		{
			get { return activityDate; }
			set { activityDate = value; }
		}

		[RussianNames("Название кружка секции", "")]
		public virtual String ActivityGroupName
		{
			get { return activityGroupName; }
			set { activityGroupName = value; }
		}

		[RussianNames("Направление деятельности", "")]
		public virtual OutClassActivityType Activity
		{
			get { return activity; }
			set { activity = value; }
		}

		[RussianNames("Где занимается", "")]
		public virtual OutClassActivityPlaceType ActivityPlace
		{
			get { return activityPlace; }
			set { activityPlace = value; }
		}

		/// <summary>
		/// The constructor takes its arguments in this order: Id, date, kind, group name, place.
		/// </summary>
		public virtual DtoOutClassActivity ToDtoOutClassActivity()
		{
			return new DtoOutClassActivity(Id, ActivityDate, Activity, ActivityGroupName, ActivityPlace);
		}

		/// <summary>
		/// The DTO names differ from the entity's: Date, ActivityType, GroupName and
		/// ActivityPlaceType feed the four properties. dto must not be null.
		/// </summary>
		public virtual void UpdateFromDto(DtoOutClassActivity dto)
		{
			ActivityDate = dto.Date;
			Activity = dto.ActivityType;
			ActivityGroupName = dto.GroupName;
			ActivityPlace = dto.ActivityPlaceType;
		}
	}
}
