/*
 * Reports an Ou's student count at the constructor's date when its property of the cell's type and
 * year is present and nonzero, and 0 otherwise.
 */
using System;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Reports.D9
{
	[System.Serializable]
	public class StudyingInCell : D9Cell
	{
		private readonly DateTime date;
		private readonly IOuDao ouDao;

		public StudyingInCell(long yearId, OuPropertyType propertyType, IOuPropertyDao ouPropertyDao, IOuDao ouDao, DateTime date) : base(yearId, propertyType, ouPropertyDao)
		{
			this.ouDao = ouDao;
			this.date = date;
		}

		public override double GetValue(Ou ou)
		{
			var prop = ouPropertyDao.GetForOuPropertyType(ou.Id, propertyType, yearId);
			// Because of short-circuiting, the student count is queried only when the flag is set.
			return prop != null && prop.GetDataAsDouble() != 0 ? ouDao.GetCountOfStudentsInOu(ou.Id, date) : 0;
		}
	}
}
