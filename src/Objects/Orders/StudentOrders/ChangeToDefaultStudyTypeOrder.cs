/*
 * Moves a student to classroom study. It records the target grade as a ClassType rather than a
 * concrete class, an optional start date, and the study type being left.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;


namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("приказ о переводе на классное обучение", "")]
	public class ChangeToDefaultStudyTypeOrder : ChangeStudyTypeOrder
	{
		/// <summary>класс</summary>
		[RussianNames("класс", "")]
		public virtual ClassType ToClassType { get; set; }

		/// <summary>дата начала обучения</summary>
		[RussianNames("дата начала обучения", "")]
		public virtual DateTime? StartDate { get; set; }

		/// <summary>предыдущий тип обучения</summary>
		[RussianNames("предыдущий тип обучения", "")]
		public virtual StudyType PreviousStudyType { get; set; }
	}
}
