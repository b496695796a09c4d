/*
 * Switches a student to external study. It records the responsible person's name as free text, the
 * grade level entered as a ClassType, and the concrete SchoolClass the student leaves, so the
 * target is a level and the source is a class.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("приказ об организации обучения по системе экстернат","")]
	public class ChangeToExternStudyTypeOrder : ChangeStudyTypeOrder
	{
		/// <summary>ФИО ответственного</summary>
		[RussianNames("ФИО ответственного", "")]
		public virtual string ResponsibleFio { get; set; }

		/// <summary>в какую параллель переходит</summary>
		[RussianNames("в какую параллель переходит", "")]
		public virtual ClassType ToClassType { get; set; }

		/// <summary>класс из которого переходит</summary>
		[RussianNames("класс из которого переходит", "")]
		public virtual SchoolClass FromClass { get; set; }
	}
}
