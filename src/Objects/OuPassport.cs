/*
 * Keeps an institution's passport: registry codes, charter and opening data, contacts, address, HR
 * contact, documents, hosted organizations and one management form per self-government type. ToDto
 * builds a DtoOuPassport by filling its general-data part, creating the additional-info and codes
 * parts, mapping the document and organization lists, and expanding ControlForms into one entry
 * for every SelfGovernmentType value. UpdateFromDto(DtoOuPassport) works in the other direction in
 * a fixed order: general data, additional info, management, codes, and then the two collections.
 * Filled reports whether an institution's passport has both a class and a subclass set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.OuPassport;
using Contracts.Utils;

namespace DB.Objects
{
	/// <summary>
	/// Класс представляет паспорт ОУ
	/// </summary>
	[Serializable]
	[RussianNames("Паспорт ОУ", "Паспорт ОУ")]
	public class OuPassport : StuderObject
	{
		#region Properties

		#region GeneralData
		[RussianNames("Директор", "")]
		public virtual Worker Director { get; set; }

		[RussianNames("код по ОГРН", "")]
		public virtual string OGRN { get; set; }

		[RussianNames("ИНН", "")]
		public virtual string INN { get; set; }

		[RussianNames("КПП", "")]
		public virtual string KPP { get; set; }

		[RussianNames("ОКТМО", "")]
		public virtual string OKTMO { get; set; }

		[RussianNames("ведомство", "")]
		public virtual BossInstitutionType Vedomstvo { get; set; }

		[RussianNames("форма  собственности", "")]
		public virtual PropertyType PropertyType { get; set; }

		[RussianNames("Организационно-правовая форма", "")]
		public virtual JuridicalFormType JuridicalForm { get; set; }

		[RussianNames("Орган принявший устав ОУ", "")]
		public virtual string UstavOrgan { get; set; }

		[RussianNames("Номер протокола о принятии устава", "")]
		public virtual string UstavProtokol { get; set; }

		[RussianNames("Дата принятия устава", "")]
		public virtual DateTime? UstavDate { get; set; }

		[RussianNames("Орган, принявший документ об открытии", "")]
		public virtual string WhoGaveOpenDocs { get; set; }

		[RussianNames("Дата открытия", "")]
		public virtual DateTime? OpeningDate { get; set; }

		[RussianNames("Дата аттестации", "")]
		public virtual DateTime? AttestationDate { get; set; }
		#endregion

		#region AdditionalInfo

		[RussianNames("Вид ОУ", "")]
		public virtual OuClass? OuClass { get; set; }

		[RussianNames("Подвид ОУ", "")]
		public virtual OuSubclass? OuSubclass { get; set; }

		[RussianNames("Код по ОКФС", "")]
		public virtual string OKFS { get; set; }

		[RussianNames("Код по ОКОПФ", "")]
		public virtual string OKOPF { get; set; }

		[RussianNames("Адрес", "")]
		public virtual Address Address { get; set; }

		[RussianNames("Адрес интернет сайта", "")]
		public virtual string WebSite { get; set; }

		[RussianNames("Адрес электронной почты", "")]
		public virtual string EMail { get; set; }

		[RussianNames("Факс", "")]
		public virtual string Fax { get; set; }

		[RussianNames("Телефон", "")]
		public virtual string Phone { get; set; }
		#endregion

		#region Codes

		[RussianNames("Код ОКПО", "")]
		public virtual string OKPO { get; set; }

		[RussianNames("Код ОКАТО", "")]
		public virtual string OKATO { get; set; }

		[RussianNames("Код ОКВЕД", "")]
		public virtual string OKVED { get; set; }

		[RussianNames("Код ОКОГУ", "")]
		public virtual string OKOGU { get; set; }

		[RussianNames("Дополнительный код", "")]
		public virtual string ExtraCode { get; set; }
		#endregion

		#region GeneralData
		[RussianNames("ФИО", "работник кадровой службы")]
		public virtual Fio EmployeeManager { get; set; }

		[RussianNames("Учредители", "")]
		public virtual string Founders { get; set; }

		[RussianNames("Номер учредительного договора", "")]
		public virtual string FoundingDocumentNumber { get; set; }

		[RussianNames("Дата учредительного договора", "")]
		public virtual DateTime? FoundingDate { get; set; }

		[RussianNames("Ответственный за ЕГЭ", "")]
		public virtual string EGEResponsible { get; set; }

		[RussianNames("должность работника кадровой службы", "")]
		public virtual string EmployeeManagerPosition { get; set; }

		[RussianNames("Тип населенного пункта", "")]
		public virtual SettlementType? SettlementType { get; set; }
		#endregion

		[RussianNames("попечительский совет", "")]
		public virtual bool HasPopSovet { get; set; }

		[RussianNames("Документы ОУ")]
		public virtual IList<OuDocument> Documents { get; set; }

		[RussianNames("Организации в ОУ")]
		public virtual IList<OrganizationInOu> Organizations { get; set; }

		/// <summary>
		/// Keyed by self-government type. Some keys may be absent, and ToDto fills those with blank
		/// forms.
		/// </summary>
		[RussianNames("Управление ОУ")]
		public virtual IDictionary<SelfGovernmentType, OuControlForm> ControlForms { get; set; }


		#region ToDto
		/// <summary>
		/// The identity arguments (id, names, code, version) come from the caller, not from this
		/// passport. Documents and Organizations must be non-null, because Enumerable.Select throws
		/// on a null source.
		/// </summary>
		public virtual DtoOuPassport ToDto(long ouId, string name, string shortName, string kiasuoCode, long ouVersion)
		{
			var dto = new DtoOuPassport(ouId, name, shortName, kiasuoCode, ouVersion);

			FillGeneralData(dto.GeneralData);
			dto.AdditionalInfo = CreateAdditionalInfo();
			dto.Codes = CreateCodes();
			dto.Documents = Documents.Select(t => t.ToDto()).ToList();
			dto.Organizations = Organizations.Select(t => t.ToDto()).ToList();

			// Ensures the management part exists before its members are assigned below.
			if (dto.OuControl == null) dto.OuControl = new DtoOuControl();

			// Builds one entry per enum value. For example, with three SelfGovernmentType values
			// and only one stored in ControlForms, the result still has three entries, two of them
			// new DtoOuControlForm(t) that carry just the type.
			dto.OuControl.ControlForms = Enum
				.GetValues(typeof(SelfGovernmentType))
				.Cast<SelfGovernmentType>()
				.ToDictionary
				(
				 t => t, t => ControlForms.ContainsKey(t) ? ControlForms[t].ToDto() : new DtoOuControlForm(t)
				);

			dto.OuControl.HasPopSovet = HasPopSovet;

			return dto;
		}

		private DtoCodes CreateCodes()
		{
			return new DtoCodes
					{
						OKATO = OKATO,
						OKOGU = OKOGU,
						OKPO = OKPO,
						OKVED = OKVED,
						INN = INN,
						KPP = KPP,
						OGRN = OGRN,
						OKTMO = OKTMO,
						OKOPF = OKOPF,
						OKFS = OKFS
					};
		}
		private DtoAdditionalInfo CreateAdditionalInfo()
		{
			return new DtoAdditionalInfo
			{
				OuClass = OuClass,
				OuSubclass = OuSubclass,
				AttestationOuDate = AttestationDate,
				Email = EMail,
				Fax = Fax,
				Phone = Phone,
				WebSite = WebSite,
				OpenOuDate = OpeningDate,
				OrganOpenOu = WhoGaveOpenDocs,
				UstavOuDate = UstavDate,
				NumberUstavOu = UstavProtokol,
				OrganUstavOu = UstavOrgan,
				JuridicalForm = JuridicalForm,
				PropertyType = PropertyType,
				Vedomstvo = Vedomstvo
			};
		}
		/// <summary>
		/// Writes into the caller's existing DtoGeneralData and returns nothing. The address is
		/// converted only when one is present; otherwise data.Address keeps its value. DirectorFio
		/// is null when no director is assigned, and a director whose Person is null would throw.
		/// </summary>
		private void FillGeneralData(DtoGeneralData data)
		{
			if (Address != null)
				data.Address = Address.ToDtoAddress();

			data.EGEResponsible = EGEResponsible;
			data.EmployeeManager = EmployeeManager;
			data.EmployeeManagerPosition = EmployeeManagerPosition;
			data.Founders = Founders;
			data.FoundingDocDate = FoundingDate;
			data.FoundingDocNumber = FoundingDocumentNumber;
			data.SettlementType = SettlementType;
			data.DirectorFio = Director != null ? Director.Person.Fio : null;
		}
		#endregion

		/// <summary>
		/// Overwrites every additional-info field, nulls included. Some DTO names differ from the
		/// entity's: for example, OrganUstavOu goes to UstavOrgan and NumberUstavOu goes to
		/// UstavProtokol.
		/// </summary>
		public virtual void UpdateFromDto(DtoAdditionalInfo dto)
		{
			OuClass = dto.OuClass;
			OuSubclass = dto.OuSubclass;
			AttestationDate = dto.AttestationOuDate;
			EMail = dto.Email;
			Fax = dto.Fax;
			Phone = dto.Phone;
			WebSite = dto.WebSite;
			OpeningDate = dto.OpenOuDate;
			WhoGaveOpenDocs = dto.OrganOpenOu;
			UstavDate = dto.UstavOuDate;
			UstavProtokol = dto.NumberUstavOu;
			UstavOrgan = dto.OrganUstavOu;
			JuridicalForm = dto.JuridicalForm;
			PropertyType = dto.PropertyType;
			Vedomstvo = dto.Vedomstvo;
		}
		/// <summary>
		/// Copies the same ten registry codes that CreateCodes writes out.
		/// </summary>
		public virtual void UpdateFromDto(DtoCodes dto)
		{
			OKATO = dto.OKATO;
			OKOGU = dto.OKOGU;
			OKPO = dto.OKPO;
			OKVED = dto.OKVED;
			INN = dto.INN;
			OGRN = dto.OGRN;
			KPP = dto.KPP;
			OKTMO = dto.OKTMO;
			OKFS = dto.OKFS;
			OKOPF = dto.OKOPF;
		}
		/// <summary>
		/// A null part is skipped, which leaves the general data unchanged. The address goes
		/// through Utils.UpdateObject with a callback that applies the DTO address to the object,
		/// and the returned value replaces Address. DirectorFio is not read back here.
		/// </summary>
		public virtual void UpdateFromDto(DtoGeneralData dto)
		{
			if (dto == null) return;

			EGEResponsible = dto.EGEResponsible;
			EmployeeManager = dto.EmployeeManager;
			EmployeeManagerPosition = dto.EmployeeManagerPosition;
			Founders = dto.Founders;
			FoundingDate = dto.FoundingDocDate;
			FoundingDocumentNumber = dto.FoundingDocNumber;
			SettlementType = dto.SettlementType;
			Address = Utils.UpdateObject(Address, dto.Address, (obj, dtoAddr) => obj.UpdateFromDto(dtoAddr));
		}
		/// <summary>
		/// Passes each DTO form to Utils.UpdateDictionary under its type key. A form whose IsEmpty
		/// is true is passed as null instead of its data. HasPopSovet is copied after the loop.
		/// </summary>
		public virtual void UpdateFromDto(DtoOuControl dtoOuControl)
		{
			foreach (var dtoControlForm in dtoOuControl.ControlForms)
			{
				Utils.UpdateDictionary(ControlForms,
									   dtoControlForm.Value.IsEmpty ? null : dtoControlForm.Value,
									   dtoControlForm.Key,
									   (obj, dto) => obj.UpdateFromDto(dto));
			}

			HasPopSovet = dtoOuControl.HasPopSovet;
		}
		/// <summary>
		/// Depends only on SettlementType, through SettlementTypeExt.IsCity.
		/// </summary>
		public virtual bool IsCity
		{
			get { return SettlementTypeExt.IsCity(SettlementType); }
		}

		/// <summary>
		/// The sub-updates run in a fixed order. The two collections are synced last through
		/// Utils.UpdateCollection, and each element is updated by its own UpdateFromDto.
		/// </summary>
		public virtual void UpdateFromDto(DtoOuPassport dto)
		{
			KAssert.IsNotNull(dto);
			UpdateFromDto(dto.GeneralData);
			UpdateFromDto(dto.AdditionalInfo);
			UpdateFromDto(dto.OuControl);
			UpdateFromDto(dto.Codes);
			Utils.UpdateCollection(Documents, dto.Documents, ((obj, dtoDoc) => obj.UpdateFromDto(dtoDoc)));
			Utils.UpdateCollection(Organizations, dto.Organizations, ((obj, dtoOrg) => obj.UpdateFromDto(dtoOrg)));
		}

		/// <summary>
		/// True only when ou has a passport and both OuClass and OuSubclass have values. For
		/// example, a passport with OuClass set and OuSubclass null gives false. ou itself must not
		/// be null.
		/// </summary>
		public static bool Filled(Ou ou)
		{
			return ou.Passport != null && ou.Passport.OuClass.HasValue &&
				   ou.Passport.OuSubclass.HasValue;
		}
		#endregion
	}


}
