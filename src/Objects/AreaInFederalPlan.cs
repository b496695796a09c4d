/*
 * Ties a subject area and a class type to hour counts in the federal and regional plans. Hours are
 * doubles, so fractional values such as 0.5 are kept. Derives from StuderObject rather than
 * VersionedStuderObject.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
	[RussianNames("Предметная область в федеральном плане", "")]
	public class AreaInFederalPlan : StuderObject
	{
		[RussianNames("Область", "")]
		public virtual SubjectArea SubjectArea { get; set; }

		[RussianNames("часов в федеральном плане", "")]
		public virtual double FederalPlanHours { get; set; }

		[RussianNames("часов в региональном плане", "")]
		public virtual double RegionalPlanHours { get; set; }

		[RussianNames("Тип класса в федеральном плане")]
		public virtual ClassTypeInFederalPlan ClassInFederalPlan { get; set; }
	}
}
