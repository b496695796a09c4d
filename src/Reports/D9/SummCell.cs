/*
 * Reports an Ou's stored property value for the cell's type and year as a double.
 */
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Reports.D9
{
	[System.Serializable]
	public class SummCell : D9Cell
	{
		public SummCell(long yearId, OuPropertyType propertyType, IOuPropertyDao ouPropertyDao) : base(yearId, propertyType, ouPropertyDao)
		{
		}

		public override double GetValue(Ou ou)
		{
			var prop = ouPropertyDao.GetForOuPropertyType(ou.Id, propertyType, yearId);
			// A missing property counts as 0.
			return prop == null ? 0 : prop.GetDataAsDouble();
		}
	}
}
