/*
 * Student order naming the school class a student is assigned to. The backing field is protected,
 * so subclasses can set it directly.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о зачислении в класс", "")]
	public class AssignClassOrder : StudentOrder
	{
		/// <summary>Класс</summary>
		[RussianNames("Класс", "")]
		public virtual SchoolClass AssignedClass
		{
			get { return assignedClass; }
			set { assignedClass = value; }
		}
		protected SchoolClass assignedClass;
	}
}
