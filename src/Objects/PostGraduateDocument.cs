/*
 * Persisted record of post-graduate education: education type, classifier code, institution,
 * graduation year, specialization, education document type, and an embedded Document with the
 * certificate's date, number, series and title. ToDtoPostGraduateDocument flattens the embedded
 * Document into four separate DTO fields. UpdateFromDto folds those fields back into the Document,
 * creating one first if none exists, and then copies the remaining values.
 */
using Contracts;
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
	{
	using Document = Contracts.DTO.Components.Document;

	/// <summary>
	/// Документ о послевузовском образовании
	/// </summary>
	[RussianNames("Документ о послевузовском образовании")]
	public class PostGraduateDocument : VersionedStuderObject
		{
		/// <summary>
		/// Backing fields; each public property reads and writes its field directly, with no checks
		/// or conversion.
		/// </summary>
		private PostGraduateEducationType postGraduateType;
		private string oKIN;
		private string institution;
		private int? graduateYear;
		private Specialization specialization;
		private EducationDocumentType educationDoc;
		private Document document;

		/// <summary>
		/// послевузовское образование
		/// </summary>
		[RussianNames("послевузовское образование")]
		public virtual PostGraduateEducationType PostGraduateType
			{
			get { return postGraduateType; }
			set { postGraduateType = value; }
			}

		/// <summary>
		/// код по ОКИН
		/// </summary>
		[RussianNames("код по ОКИН")]
		public virtual string OKIN
			{
			get { return oKIN; }
			set { oKIN = value; }
			}

		/// <summary>
		/// учреждение
		/// </summary>
		[RussianNames("учреждение")]
		public virtual string Institution
			{
			get { return institution; }
			set { institution = value; }
			}

		/// <summary>
		/// год окончания
		/// </summary>
		[RussianNames("год окончания")]
		public virtual int? GraduateYear
			{
			get { return graduateYear; }
			set { graduateYear = value; }
			}

		/// <summary>
		/// специальность
		/// </summary>
		[RussianNames("специальность")]
		public virtual Specialization Specialization
			{
			get { return specialization; }
			set { specialization = value; }
			}

		/// <summary>
		/// тип документа об образования
		/// </summary>
		[RussianNames("тип документа об образования")]
		public virtual EducationDocumentType EducationDocumentType
			{
			get { return educationDoc; }
			set { educationDoc = value; }
			}

		/// <summary>
		/// Документ
		/// </summary>
		[RussianNames("Документ")]
		public virtual Document Document
			{
			get { return document; }
			set { document = value; }
			}


		public virtual DtoPostGraduateDocument ToDtoPostGraduateDocument()
			{
			var dto = new DtoPostGraduateDocument
				{
					EducationDocumentType = EducationDocumentType,
					GraduateYear = GraduateYear,
					Institution = Institution,
					OKIN = OKIN,
					PostGraduateType = PostGraduateType,
					Specialization = Specialization,
					Id = Id
				};
			// Document is null on records that never had certificate details. In that case the
			// four Document* fields of the DTO keep their defaults instead of throwing.
			if (Document != null)
				{
				dto.DocumentDate = Document.DocumentDate;
				dto.DocumentNumber = Document.DocumentNumber;
				dto.DocumentSeria = Document.DocumentSeria;
				dto.DocumentTitle = Document.DocumentTitle;
				}

			return dto;
			}

		public virtual void UpdateFromDto(DtoPostGraduateDocument dto)
		    {
            // Creates the embedded document before copying into it, so the first update of a
            // record that has none does not throw. Once created, it is kept even if every incoming
            // document field is empty.
            if(Document == null)
                {
                Document = new Document();
                }
			Document.DocumentDate = dto.DocumentDate;
			Document.DocumentNumber = dto.DocumentNumber;
			Document.DocumentSeria = dto.DocumentSeria;
			Document.DocumentTitle = dto.DocumentTitle;
			// Every remaining field is overwritten, nulls included, so a DTO with missing values
			// clears them here; Id is not touched.
			EducationDocumentType = dto.EducationDocumentType;
			GraduateYear = dto.GraduateYear;
			Institution = dto.Institution;
			OKIN = dto.OKIN;
			PostGraduateType = dto.PostGraduateType;
			Specialization = dto.Specialization;
			}
		}
	}
