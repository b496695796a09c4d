/*
 * Cancels a conditional promotion. It records the grade level the student is taken back from and
 * the subject concerned, alongside the inherited council decision. The grade is a ClassType, not a
 * concrete class.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ об отмене условного перевода", "Отмена условного перевода")]
	public class TrialMoveCancelOrder : MoveClassUpDownOrder
	{
		/// <summary> параллель из которой "возвращаем" ученика</summary>
		[RussianNames("параллель из которой 'возвращаем' ученика", "")]
		public virtual ClassType CurrentClassType
		{
			get { return currentClassType; }
			set { currentClassType = value; }
		}
		private ClassType currentClassType;

		/// <summary>Предмет</summary>
		[RussianNames("Предмет", "")]
		public virtual Subject Subject
		{
			get { return subject; }
			set { subject = value; }
		}
		private Subject subject;
	}
}
