using System;
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;
using Contracts.Utils;

namespace DB.Objects
	{
	/// <summary>
	/// Ставка
	/// </summary>
	[RussianNames("Ставка")]
	public class Stavka : OuOwned
		{
		/// <summary>
		/// сколько процентов от ставки
		/// </summary>
		[RussianNames("сколько процентов от ставки")]
		public virtual double StavkaPercent { get; set; }

		/// <summary>
		/// Должность
		/// </summary>
		[RussianNames("Должность")]
		public virtual Job Job { get; set; }

		/// <summary>
		/// Разряд по ЕТС
		/// </summary>
		[RussianNames("Разряд по ЕТС")]
		public virtual WorkerRating Rating { get; set; }

		/// <summary>
		/// категория класс
		/// </summary>
		[RussianNames("категория класс")]
		public virtual QualificationType Qualification { get; set; }


		/// <summary>
		/// вид работы
		/// </summary>
		[RussianNames("вид работы")]
		public virtual JobType JobType { get; set; }

		/// <summary>
		/// Сотрудник
		/// </summary>
		[RussianNames("Сотрудник")]
		public virtual Worker Worker { get; set; }

		/// <summary>
		/// Период
		/// </summary>
		[RussianNames("Период")]
		public virtual Period Period { get; set; }

		/// <summary>
		/// оклад
		/// </summary>
		[RussianNames("оклад")]
		public virtual int Money { get; set; }

		/// <summary>
		/// испытательный срок
		/// </summary>
		[RussianNames("испытательный срок")]
		public virtual string TrialPeriod { get; set; }

		/// <summary>
		/// номер договора
		/// </summary>
		[RussianNames("номер договора")]
		public virtual string ContractNumber { get; set; }

		/// <summary>
		/// дата договора
		/// </summary>
		[RussianNames("дата договора")]
		public virtual DateTime? ContractDate { get; set; }

		/// <summary>
		/// структурное подразделение
		/// </summary>
		[RussianNames("структурное подразделение")]
		public virtual string Department { get; set; }

		/// <summary>
		/// основание
		/// </summary>
		[RussianNames("основание")]
		public virtual string Reason { get; set; }

		/// <summary>
		/// характер работы
		/// </summary>
		[RussianNames("характер работы")]
		public virtual JobCharacter JobCharacter { get; set; }

        /// <summary>
        /// надбавка
        /// </summary>
        [RussianNames("надбавка")]
        public virtual int ExtraMoney { get; set; }

		/// <summary>
		/// Job comes from the caller rather than the transfer object. ExtraMoney and Money are
		/// converted to int through ToInt.
		/// </summary>
		public virtual void UpdateFromDto(DtoStavka dtoStavka, Job stavkaJob)
			{
			ContractDate = dtoStavka.ContractDate;
			ContractNumber = dtoStavka.ContractNumber;
			Department = dtoStavka.Department;
			ExtraMoney = dtoStavka.ExtraMoney.ToInt();
			Job = stavkaJob;
			JobCharacter = dtoStavka.JobCharacter;
			JobType = dtoStavka.JobType.Key;
			Money = dtoStavka.Money.ToInt();
		    // A missing end date becomes DateTime.MaxValue and is written back into the caller's
		    // transfer object, so the period is open-ended.
		    if(!dtoStavka.WorkingEndDate.HasValue)
                dtoStavka.WorkingEndDate = DateTime.MaxValue;
			// A new Period replaces the old one on every update.
			Period = new Period(dtoStavka.WorkingStartDate, dtoStavka.WorkingEndDate);
			Rating = dtoStavka.Rating;
			StavkaPercent = dtoStavka.StavkaPercent;
			TrialPeriod = dtoStavka.TrialPeriod;
			Qualification = dtoStavka.Qualification;
			}
		}
	}
