/*
 * Order recording a change of a student's name. It holds the old and new full names as Fio values,
 * the identity document, the application date, and the position and name of the worker carrying it
 * out. The worker data are free text rather than a reference to a worker entity. Every member is
 * plain storage, and nothing here checks that OldFio differs from NewFio or matches the student.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Components;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о смене фамилии", "смена фамилии")]
	public class NameChangeOrder : StudentOrder
	{
		private StudentDocument document;
		private string workerPosition;
		private string workerFio;
		private DateTime? submitDate;

		/// <summary>документ удостоверяющий личность</summary>
		[RussianNames("документ удостоверяющий личность", "")]
		public virtual StudentDocument Document
		{
			get { return document; }
			set { document = value; }
		}

		/// <summary>должность исполнителя</summary>
		[RussianNames("должность исполнителя", "")]
		public virtual string WorkerPosition
		{
			get { return workerPosition; }
			set { workerPosition = value; }
		}

		/// <summary>ФИО исполнителя</summary>
		[RussianNames("ФИО исполнителя", "")]
		public virtual string WorkerFio
		{
			get { return workerFio; }
			set { workerFio = value; }
		}

		/// <summary>дата заявления</summary>
		[RussianNames("дата заявления", "")]
		public virtual DateTime? SubmitDate
		{
			get { return submitDate; }
			set { submitDate = value; }
		}

		/// <summary>Старые ФИО</summary>
		[RussianNames("Старые ФИО", "")]
		public virtual Fio OldFio
		{
			get;
			set;
		}

		/// <summary>Новые ФИО</summary>
		[RussianNames("Новые ФИО", "")]
		public virtual Fio NewFio 
		{
			get;
			set;
		}
	}
}
