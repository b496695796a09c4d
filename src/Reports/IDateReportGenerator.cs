/*
 * Declares building one report for a list of Ou as of a date.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;
using DB.Objects;

namespace DB.Reports
{
	public interface IDateReportGenerator
	{
		DtoReport Generate(IList<Ou> ouList, DateTime date);
	}
}
