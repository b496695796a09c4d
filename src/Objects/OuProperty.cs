/*
 * Holds one typed property of an institution for a study year, stored as text in OuData. It can be
 * read back as an int, a double or a DtoOuProperty.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
	[RussianNames("Характеристика ОУ", "характеристика ОУ")]
	public class OuProperty : StuderObject
	{
		#region Properties
		[RussianNames("данные", "")]
		public virtual string OuData { get; set; }

		[RussianNames("Тип", "")]
		public virtual OuPropertyType OuPropertyType { get; set; }

		[RussianNames("Учебный год")]
		public virtual StudyYear StudyYear { get; set; }

		[RussianNames("ОУ")]
		public virtual Ou Ou { get; set; }

		#endregion

		#region ctors
		public OuProperty()
		{
			
		}
		public OuProperty(Ou ou, OuPropertyType ouPropertyType)
		{
			Ou = ou;
			OuPropertyType = ouPropertyType;
		}

		#endregion

		#region public methods

		/// <summary>
		/// Returns 0 for null or unparsable text: "42" gives 42 and "abc" gives 0. Only
		/// FormatException is caught, so a number outside the Int32 range still throws
		/// OverflowException.
		/// </summary>
		public virtual int GetDataAsInt()
		{
			if (OuData == null) return 0;

			try
			{
				return Int32.Parse(OuData);
			}
			catch (FormatException)
			{
				return 0;
			}
		}
		/// <summary>
		/// Double.Parse uses the current culture, so the accepted decimal separator depends on it.
		/// Null or unparsable text gives 0.
		/// </summary>
		public virtual double GetDataAsDouble()
		{
			if (OuData == null) return 0;

			try
			{
				return Double.Parse(OuData);
			}
			catch (FormatException)
			{
				return 0;
			}
		}

		/// <summary>
		/// The data type and folder come from the passed type, not from this entity. Ou must be
		/// set, because its Id is read.
		/// </summary>
		public virtual DtoOuProperty ToDto(OuPropertyTypeEx type)
		{
			return new DtoOuProperty
				{
					Data = OuData,
					DbType = type.DataType,
					OuId = Ou.Id,
					PropertyId = Id,
					OuPropertyType = type,
					Folder = type.Folder
				};
		}

		#endregion
	}
}
