using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
	{
	/// <summary>
	/// Причина и место выбытия
	/// </summary>
	[RussianNames("Причина и место выбытия")]
	public class ReasonToPlaceType : VersionedStuderObject
		{
		/// <summary>
		/// Причина
		/// </summary>
		[RussianNames("Причина")]
		public virtual LeavingReasonType LeavingReasonType { get; set; }

		/// <summary>
		/// Место
		/// </summary>
		[RussianNames("Место")]
		public virtual LeavingPlaceType LeavingPlaceType { get; set; }

		/// <summary>
		/// Причина для ОШ
		/// </summary>
		[RussianNames("Причина для ОШ")]
		public virtual LeavingReasonTypeForOSH LeavingReasonTypeForOSH { get; set; }
		}
	}
