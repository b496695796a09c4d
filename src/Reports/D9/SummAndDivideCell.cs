/*
 * Scales SummCell's property value by dividing it by a fixed divisor.
 */
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Reports.D9
{
	[System.Serializable]
	public class SummAndDivideCell : SummCell
	{
		private readonly double divideBy;

		public SummAndDivideCell(long yearId, OuPropertyType propertyType, IOuPropertyDao ouPropertyDao, double divideBy) : base(yearId, propertyType, ouPropertyDao)
		{
			this.divideBy = divideBy;
		}

		public override double GetValue(Ou ou)
		{
			// For example, 150 with divideBy 100 gives 1.5, and a missing property gives 0; a
			// divideBy of 0 yields Infinity or NaN instead of throwing.
			return base.GetValue(ou) / divideBy;
		}
	}
}
