/*
 * Persisted record of one professional retraining: specialization text, retraining document type,
 * document, period and reason, with pass-through properties. ToDtoQualificationUpgrade builds a
 * DtoRetraining from these values and Id. UpdateFromDto writes the five values back from that DTO
 * and leaves Id as it is.
 */
using Contracts;
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
	{
	/// <summary>
	/// Профессиональная переподготовка
	/// </summary>
	[RussianNames("Профессиональная переподготовка")]
	public class Retraining : VersionedStuderObject
		{
		private string specialization;
		private RetrainingDocumentType retrainingDocument;
		private QualificationUpgradeDocument document;
		private Period period;
		private QualificationUpgradeReason reason;

		/// <summary>
		/// специальность
		/// </summary>
		[RussianNames("специальность")]
		public virtual string Specialization
			{
			get { return specialization; }
			set { specialization = value; }
			}

		/// <summary>
		/// документ о переподготовке
		/// </summary>
		[RussianNames("документ о переподготовке")]
		public virtual RetrainingDocumentType RetrainingDocument
			{
			get { return retrainingDocument; }
			set { retrainingDocument = value; }
			}

		/// <summary>
		/// Документ
		/// </summary>
		[RussianNames("Документ")]
		public virtual QualificationUpgradeDocument Document
			{
			get { return document; }
			set { document = value; }
			}

		/// <summary>
		/// Период
		/// </summary>
		[RussianNames("Период")]
		public virtual Period Period
			{
			get { return period; }
			set { period = value; }
			}

		/// <summary>
		/// Основание
		/// </summary>
		[RussianNames("Основание")]
		public virtual QualificationUpgradeReason Reason
			{
			get { return reason; }
			set { reason = value; }
			}

		/// <summary>
		/// Shows only the specialization text, so it returns null when none is set.
		/// </summary>
		public override string ToString()
			{
			return Specialization;
			}

		/// <summary>
		/// The RetrainingDocument property is exported under the DTO's RetrainingDocumentType name;
		/// UpdateFromDto maps it back the same way.
		/// </summary>
		public virtual DtoRetraining ToDtoQualificationUpgrade()
			{
			return new DtoRetraining()
				{
					Document = Document,
					Period = Period,
					Reason = Reason,
					RetrainingDocumentType = RetrainingDocument,
					Specialization = Specialization,
					Id = Id
				};
			}

		public virtual void UpdateFromDto(DtoRetraining dto)
		    {
			// Overwrites all five fields, nulls included; Id is kept.
			Document = dto.Document;
			Period = dto.Period;
			Reason = dto.Reason;
			RetrainingDocument = dto.RetrainingDocumentType;
			Specialization = dto.Specialization;
			}
		}
	}
