/*
 * Persisted record of one qualification upgrade: upgrade type, institution, document type,
 * document, period and reason, each exposed through a pass-through property.
 * ToDtoQualificationUpgrade copies these values and Id into a DtoQualificationUpgrade.
 * UpdateFromDto assigns the six values back from the DTO and leaves Id as it is.
 */
using Contracts;
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
	{
	/// <summary>
	/// Повышение квалификации
	/// </summary>
	[RussianNames("Повышение квалификации")]
	public class QualificationUpgrade : VersionedStuderObject
		{
		private UpgradeType upgradeType;
		private UpgOrganisationType institution;
		private EducationDocumentType documentType;
		private QualificationUpgradeDocument document;
		private Period period;
		private QualificationUpgradeReason reason;

		/// <summary>
		/// вид повышения квалификации
		/// </summary>
		[RussianNames("вид повышения квалификации")]
		public virtual UpgradeType UpgradeType
			{
			get { return upgradeType; }
			set { upgradeType = value; }
			}

		/// <summary>
		/// наименование и местоположение учреждения
		/// </summary>
		[RussianNames("наименование и местоположение учреждения")]
		public virtual UpgOrganisationType Institution
			{
			get { return institution; }
			set { institution = value; }
			}

		/// <summary>
		/// Тип документа
		/// </summary>
		[RussianNames("Тип документа")]
		public virtual EducationDocumentType DocumentType
			{
			get { return documentType; }
			set { documentType = value; }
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
		/// Formats as "document,institution period" using each part's own ToString. A null part
		/// becomes empty text, so a record with no document gives ",institution period".
		/// </summary>
		public override string ToString()
			{
			return string.Format("{0},{1} {2}", Document, Institution, Period);
			}

		public virtual DtoQualificationUpgrade ToDtoQualificationUpgrade()
			{
			// Id goes into the DTO so that an edited DTO can later be matched back to this record.
			return new DtoQualificationUpgrade()
				{
					Document = Document,
					DocumentType = DocumentType,
					Institution = Institution,
					Period = Period,
					Reason = Reason,
					UpgradeType = UpgradeType,
					Id = Id
				};
			}

		public virtual void UpdateFromDto(DtoQualificationUpgrade dto)
			{
			// Overwrites all six fields, nulls included, so anything the DTO lacks is cleared
			// here; Id stays unchanged.
			Document = dto.Document;
			DocumentType = dto.DocumentType;
			Institution = dto.Institution;
			Period = dto.Period;
			Reason = dto.Reason;
			UpgradeType = dto.UpgradeType;
			}
		}
	}
