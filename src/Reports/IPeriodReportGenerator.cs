/*
 * Declares building one report for a list of Ou over a period between two dates.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;
using DB.Objects;

namespace DB.Reports
{
	public interface IPeriodReportGenerator
	{
		DtoReport Generate(IList<Ou> ouList, DateTime beginDate, DateTime endDate);
	}
}
