/*
 * Turns one Ou property of the cell's type and year into a 0/1 flag.
 */
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Reports.D9
{
	[System.Serializable]
	public class HasPropertyCell : D9Cell
	{
		public HasPropertyCell(long yearId, OuPropertyType propertyType, IOuPropertyDao ouPropertyDao) : base(yearId, propertyType, ouPropertyDao)
		{
		}
		
		public override double GetValue(Ou ou)
		{
			var prop = ouPropertyDao.GetForOuPropertyType(ou.Id, propertyType, yearId);
			// A missing property or a stored 0 gives 0; any other value, e.g. 3.5, gives 1.
			return prop != null ? prop.GetDataAsDouble() == 0 ? 0 : 1 : 0;
		}
	}
}
