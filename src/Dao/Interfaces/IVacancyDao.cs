/*
 * Declares a query for Vacancy records by date across several Ou.
 */
using System;
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
	public interface IVacancyDao : IBaseDao<Vacancy>
	{
		IList<Vacancy> GetAll(DateTime date, IList<Ou> ouList);
	}
}
