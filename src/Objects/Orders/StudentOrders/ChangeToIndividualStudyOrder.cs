/*
 * Switches a student to individual study. It keeps the school class, the body that issued the
 * conclusion and the responsible person's name; the last two are free-text strings, not
 * references.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("приказ о переводе на индивидуальное обучение","")]
	public class ChangeToIndividualStudyOrder : ChangeStudyTypeOrder
	{
		/// <summary>класс</summary>
		[RussianNames("класс", "")]
		public virtual SchoolClass ToClass { get; set; }

		/// <summary>орган выдавший заключение</summary>
		[RussianNames("орган выдавший заключение", "")]
		public virtual string WhoGaveConclusion { get; set; }

		/// <summary>ФИО ответственного</summary>
		[RussianNames("ФИО ответственного", "")]
		public virtual string ResponsibleFio { get; set; }
	}
}
