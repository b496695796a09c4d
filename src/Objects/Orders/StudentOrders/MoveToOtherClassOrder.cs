/*
 * Transfer of a student to another school class. It stores the new class, the previous class and a
 * free-text reason. The backing fields are protected, so subclasses can assign them without going
 * through the virtual properties.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о переводе в другой класс", "")]
	public class MoveToOtherClassOrder : StudentOrder
	{
		/// <summary>Класс</summary>
		[RussianNames("Класс", "")]
		public virtual SchoolClass NewClass
		{
			get { return newClass; }
			set { newClass = value; }
		}
		protected SchoolClass newClass;

		/// <summary>Причина</summary>
		[RussianNames("Причина", "")]
		public virtual string Reason
		{
			get { return reason; }
			set { reason = value; }
		}
		protected string reason;

		/// <summary>последний класс</summary>
		[RussianNames("последний класс", "")]
		public virtual SchoolClass LastClass
		{
			get { return lastClass; }
			set { lastClass = value; }
		}
		protected SchoolClass lastClass;
	}
}
