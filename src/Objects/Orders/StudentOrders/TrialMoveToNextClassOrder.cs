/*
 * Conditional promotion to the next grade. It records the target grade level as a ClassType, the
 * concrete class the student comes from, the subject still owed and the deadline for clearing it,
 * plus the inherited council decision.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;
using System;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ об условном переводе в следующий класс", "")]
	public class TrialMoveToNextClassOrder : MoveClassUpDownOrder
	{
		/// <summary>Параллель, в которую переводим</summary>
		[RussianNames("Параллель, в которую переводим", "")]
		public virtual ClassType DestinantionClassType
		{
			get { return destinantionClassType; }
			set { destinantionClassType = value; }
		}
		private ClassType destinantionClassType;

		/// <summary>Класс откуда перводим</summary>
		[RussianNames("Класс откуда перводим", "")]
		public virtual SchoolClass SourceClass
		{
			get { return sourceClass; }
			set { sourceClass = value; }
		}
		private SchoolClass sourceClass;

		/// <summary>Срок ликвидации задолженности</summary>
		[RussianNames("Срок ликвидации задолженности", "")]
		public virtual DateTime? DeadLine
		{
			get { return deadLine; }
			set { deadLine = value; }
		}
		/// <summary>
		/// Nullable, so an order can be stored without a deadline being set.
		/// </summary>
		private DateTime? deadLine;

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
