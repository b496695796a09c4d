/*
 * Stores one document of an institution (issuing body, series, number, issue and end dates,
 * document type) and converts it to and from DtoOuDocument.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
	[RussianNames("Документ ОУ")]
	public class OuDocument : StuderObject
	{

		[RussianNames("Орган, выдавший документ")]
		public virtual string WhoGaveIt { get; set; }

		[RussianNames("Серия")]
		public virtual string Seria { get; set; }

		[RussianNames("Номер")]
		public virtual string Number { get; set; }

		[RussianNames("Дата выдачи")]
		public virtual DateTime? BeginDate { get; set; }

		[RussianNames("Дата окончания")]
		public virtual DateTime? EndDate { get; set; }

		[RussianNames("Тип документа")]
		public virtual OuDocumentType DocumentType { get; set; }

		/// <summary>
		/// Sends Id along with the data fields. UpdateFromDto never writes Id back, so a round trip
		/// keeps the entity's identity.
		/// </summary>
		public virtual DtoOuDocument ToDto()
		{
			return new DtoOuDocument
				{
					Id = Id,
					DocumentType = DocumentType,
					Number = Number,
					Seria = Seria,
					BeginDate = BeginDate,
					EndDate = EndDate,
					WhoGaveIt = WhoGaveIt
				};
		}

		/// <summary>
		/// Overwrites all six data fields, nulls included, so a blank DTO clears them.
		/// dtoOuDocument must not be null.
		/// </summary>
		public virtual void UpdateFromDto(DtoOuDocument dtoOuDocument)
		{
			DocumentType = dtoOuDocument.DocumentType;
			Number = dtoOuDocument.Number;
			Seria = dtoOuDocument.Seria;
			BeginDate = dtoOuDocument.BeginDate;
			EndDate = dtoOuDocument.EndDate;
			WhoGaveIt = dtoOuDocument.WhoGaveIt;
		}
	}
}
