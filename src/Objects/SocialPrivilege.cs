/*
 * Persisted record of a worker's social benefit: a name, an AttestationDocument held in Privilege,
 * and a SocialPrivilegeDocument held in Document, with pass-through properties.
 * ToDtoSocialPrivelege copies these three values and Id into a DtoSocialPrivilege. UpdateFromDto
 * writes the three values back from the DTO and keeps Id.
 */
using Contracts;
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
	{
	/// <summary>
	/// Социальные льготы
	/// </summary>
	[RussianNames("Социальные льготы")]
	public class SocialPrivilege : VersionedStuderObject
		{
		private string name;
		/// <summary>
		/// Privilege holds a document object, not a Privilege value; its display label is
		/// "Документ", while the Document property is labelled "Основание".
		/// </summary>
		private AttestationDocument privilege;
		private SocialPrivilegeDocument document;

		/// <summary>
		/// наименование
		/// </summary>
		[RussianNames("наименование")]
		public virtual string Name
			{
			get { return name; }
			set { name = value; }
			}

		/// <summary>
		/// Документ
		/// </summary>
		[RussianNames("Документ")]
		public virtual AttestationDocument Privilege
			{
			get { return privilege; }
			set { privilege = value; }
			}

		/// <summary>
		/// Основание
		/// </summary>
		[RussianNames("Основание")]
		public virtual SocialPrivilegeDocument Document
			{
			get { return document; }
			set { document = value; }
			}

		public virtual DtoSocialPrivilege ToDtoSocialPrivelege()
			{
			return new DtoSocialPrivilege()
				{Name = Name, Privilege = Privilege, Document = Document, Id = Id};
			}

		public virtual void UpdateFromDto(DtoSocialPrivilege dto)
			{
			// All three fields are overwritten, nulls included.
			Name = dto.Name;
			Privilege = dto.Privilege;
			Document = dto.Document;
			}
		}
	}
