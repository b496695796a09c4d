/*
 * Holds one management form of an educational institution: the head of the self-government body,
 * the self-government type, a free-text alternative form and body, the founding date and the
 * document details. ToDto and UpdateFromDto copy these fields to and from DtoOuControlForm, and
 * OuPassport keys its instances by SelfGovernmentType.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.OuPassport;

namespace DB.Objects
{
	/// <summary>
	/// Управление ОУ
	/// содержит форму управления, которая используется в ОУ
	/// и данные об органе управляющем образовательным учреждением
	/// </summary>
	[RussianNames("Форма управления ОУ", "")]
	public class OuControlForm : VersionedStuderObject
	{
		[RussianNames("Руководитель органа самоуправления", "")]
		public virtual string Boss { get; set; }

		[RussianNames("Тип самоуправления", "")]
		public virtual SelfGovernmentType SelfGovernmentType { get; set; }

		[RussianNames("иная форма управления", "")]
		public virtual string ControlType { get; set; }

		[RussianNames("иной орган управления", "")]
		public virtual string ControlOrgan { get; set; }

		[RussianNames("Дата образования")]
		public virtual DateTime? FoundationDate { get; set; }

		/// <summary>
		/// реквизиты документа об образовании
		/// </summary>
		[RussianNames("Реквизиты документа об образовании")]
		public virtual string Props { get; set; }

		public virtual DtoOuControlForm ToDto()
		{
			return new DtoOuControlForm(Boss, ControlType, ControlOrgan, FoundationDate, Props,
				SelfGovernmentType);
		}

		/// <summary>
		/// Overwrites every data field, nulls included, and leaves Id untouched. The DTO's
		/// ControlForm value goes into ControlType. dto must not be null.
		/// </summary>
		public virtual void UpdateFromDto(DtoOuControlForm dto)
		{
			Boss = dto.Boss;
			ControlType = dto.ControlForm;
			ControlOrgan = dto.ControlOrgan;
			FoundationDate = dto.FoundationDate;
			Props = dto.Props;
			SelfGovernmentType = dto.SelfGovernmentType;
		}
	}
}
