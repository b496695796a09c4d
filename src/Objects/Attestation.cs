/*
 * Worker attestation entity holding the date, the commission decision, old and new rating, old
 * qualification, reason, document and issuing organ, with an optional link to the
 * AttestationFinishedOrder that created it. It maps to DtoAttestation, where that order link
 * becomes a boolean.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;
using DB.Objects.Orders.WorkerOrders;

namespace DB.Objects
{
	[RussianNames("Аттестация", "")]
	public class Attestation : VersionedStuderObject
	{
		[RussianNames("Старый разряд работника")]
		public virtual WorkerRating OldRating { get; set; }
		
		[RussianNames("Старая квалификация работника")]
		public virtual QualificationType OldQualification { get; set; }
		
		[RussianNames("дата аттестации", "")]
		public virtual DateTime? AttestationDate { get; set; }

		[RussianNames("решение комиссии", "")]
		public virtual string AttestationDecision { get; set; }

		[RussianNames("cоздан приказом", "")]
		public virtual AttestationFinishedOrder CreatedByOrder { get; set; }

		[RussianNames("орган издавший приказ", "")]
		public virtual PrikazOrganType OrderOrgan { get; set; }

		[RussianNames("разряд работника", "")]
		public virtual WorkerRating Rating { get; set; }

		[RussianNames("Основание", "")]
		public virtual AttestationReason Reason { get; set; }

		[RussianNames("Документ", "")]
		public virtual AttestationDocument Document { get; set; }

		public override string ToString()
		{
			return string.Format("{0}, на {1} разряд.", AttestationDate, Rating);
		}

		public virtual DtoAttestation ToDtoAttestation()
		{
			return new DtoAttestation
			{
				AttestationDate = AttestationDate,
				AttestationDecision = AttestationDecision,
				CreatedByOrder = CreatedByOrder != null && CreatedByOrder.Id > 0,
				Document = Document,
				OrganType = OrderOrgan,
				Rating = Rating,
				Reason = Reason,
				Id = Id
			};
		}

		public virtual void UpdateFromDto(DtoAttestation dto)
		{
			// Id, OldRating and OldQualification are not read from the DTO. Only the descriptive
			// values below are copied.
			AttestationDate = dto.AttestationDate;
			AttestationDecision = dto.AttestationDecision;
			dto.CreatedByOrder = CreatedByOrder != null && CreatedByOrder.Id > 0;
			Document = dto.Document;
			OrderOrgan = dto.OrganType;
			Rating = dto.Rating;
			Reason = dto.Reason;
		}
	}
}
