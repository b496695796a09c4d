/*
 * Switches a student to family education. It records the responsible person's full name as plain
 * text and the school class the student belongs to.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("приказ о переводе на семейное обучение","")]
	public class ChangeToFamilyStudyTypeOrder : ChangeStudyTypeOrder
	{
		/// <summary>ФИО ответственного</summary>
		[RussianNames("ФИО ответственного", "")]
		public virtual string ResponsibleFio { get; set; }

		/// <summary>класс</summary>
		[RussianNames("класс", "")]
		public virtual SchoolClass ToClass { get; set; }
	}
}
