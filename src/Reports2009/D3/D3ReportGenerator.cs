/*
 * Builds the D3 report from the Rik76 report's sections 1 and 2, with rows added for evening
 * schools. GetContext keeps the evening schools whose status on the report date is "Открыто" and
 * splits them into city and village lists, next to a Rik76 context built from every selected
 * school. Section 1 counts those schools per subclass. Section 2 counts pupils enrolled in them on
 * the date. Each section adds a summary row before its four subclass rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.D3;
using Contracts.DTO.Reports2009.Rik76;
using Contracts.Services;
using DB.Dao.Interfaces;
using DB.Dao.Linq;
using DB.Objects;
using DB.Reports2009.Rik76;
using NHibernate.Linq;

namespace DB.Reports2009.D3
{
	public class D3ReportGenerator : Report2009Generator
	{
		public IOuStatusDao OuStatusDao { private get; set; }
		public IReportService ReportService { private get; set; }

		/// <summary>
		/// Asks ReportService for the generator on first use and reuses it afterwards.
		/// </summary>
		private Rik76ReportGenerator Rik76Generator
		{
			get { return rik76Generator ?? (rik76Generator = ReportService.GetReportGenerator<Rik76ReportGenerator>(ReportType.Rik76)); }
		}

		private Rik76ReportGenerator rik76Generator;

		/// <summary>
		/// Both sections read the context built here.
		/// </summary>
		protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year, DateTime date)
		{
			D3OuData ctx = GetContext(ouList, date, year);

			var report = new DtoD3Report
				{
					ThisYear =  year.ToDto(),
					ReportType = ReportType.D3,
					Razdel1 = GetRazdel1(ctx, year),
					Razdel2 = GetRazdel2(ctx, year, date),
				};
			return report;
		}

		private List<Rik76Table12Data> GetRazdel2(D3OuData ctx, StudyYear year, DateTime date)
		{
			// Rows from Rik76 come first. Rows 24 to 28 are appended after them.
			var table12Data = Rik76Generator.GetTable2(ctx.Rik76OuData, year, date);

			var studentInOus = session.Linq<StudentInOu>().OnDate(date);
			// Counts the StudentInOu rows valid on date that belong to the given schools. The same
			// date-filtered query is reused for every row.
			Func<IEnumerable<Ou>, int> RowFunc = ous => studentInOus.InOus(ous).Count();

			var razdel2 = new List<Rik76Table12Data>
				{
					GetRazdel2Row("из них (из стр.24):\r\n    в вечерних (сменных) общеобразовательных школах"
						, "25"
						, ou => ou.Passport.OuSubclass == OuSubclass.Evening
						, ctx
						, RowFunc),

					GetRazdel2Row("    в вечерних (сменных) общеобразовательных школах при ИТУ"
						, "26"
						, ou => ou.Passport.OuSubclass == OuSubclass.TechEvening
						, ctx
						, RowFunc),

					GetRazdel2Row("    в центрах образования"
						, "27"
						, ou => ou.Passport.OuSubclass == OuSubclass.EductationCenter
						, ctx
						, RowFunc),

					GetRazdel2Row("    в открытых (сменных) общеобразовательных школах"
						, "28"
						, ou => ou.Passport.OuSubclass == OuSubclass.Open
						, ctx
						, RowFunc)
				};

			// Row 24 sums rows 25-28, built from the same razdel2 list that is appended after it.
			table12Data.Add(Rik76Table12Data.Sum("Кроме того, обучающихся в вечерних (сменных) общеобразовательных учреждениях", "24", razdel2));
			table12Data.AddRange(razdel2);

			return table12Data;
		}

		private static Rik76Table12Data GetRazdel2Row(string text, string rowNum, Func<Ou, bool> filter, D3OuData ctx, Func<IEnumerable<Ou>, int> rowFunc)
		{
			if (filter == null) filter = ou => true;
			var cityOus = ctx.CityOus.Where(filter);
			var villageOus = ctx.VillageOus.Where(filter);
			// When no school matches, the count is 0 and rowFunc is not called, so no query runs.
			// The filial columns are always 0.
			return new Rik76Table12Data
			{
				Text = text,
				RowNum = rowNum,
				OuCity = cityOus.Count() > 0 ? rowFunc(cityOus) : 0,
				OuVillage = villageOus.Count() > 0 ? rowFunc(villageOus) : 0,
				FilialCity = 0,
				FilialVillage = 0
			};
		}

		private List<Rik76Table11Data> GetRazdel1(D3OuData ctx, StudyYear year)
		{
			// Row 21 is the sum of rows 22-25 and is placed before them.
			List<Rik76Table11Data> razdel1 = Rik76Generator.GetTable1(ctx.Rik76OuData, year);

			var oshnd = new List<Rik76Table11Data>
			{
				GetRazdel1Row(
					"    вечерние (сменные) общеобразовательные школы",
					"22", 
					ou => ou.Passport.OuSubclass == OuSubclass.Evening, 
					ctx),
				GetRazdel1Row(
					"    вечерние (сменные) общеобразовательные школы при ИТУ", 
					"23", 
					ou => ou.Passport.OuSubclass == OuSubclass.TechEvening, 
					ctx),
				GetRazdel1Row(
					"    центры образования", 
					"24",
					ou => ou.Passport.OuSubclass == OuSubclass.EductationCenter, 
					ctx),
				GetRazdel1Row(
					"    открытые (сменные) общеобразовательные школы", 
					"25",
					ou => ou.Passport.OuSubclass == OuSubclass.Open, 
					ctx)
			};

			razdel1.Add(Rik76Table11Data.Sum(
				"Кроме того, вечерние (сменные) общеобразовательные учреждения (сумма строк 22 - 25)",
				"21",
				oshnd)
			);

			razdel1.AddRange(oshnd);
			return razdel1;
		}

		private D3OuData GetContext(IEnumerable<Ou> ouList, DateTime date, StudyYear year)
		{
			// Distinct ensures each evening school is looked up and counted once, even if it is
			// listed twice.
			ILookup<string, Ou> ousByStatus = (from ou in ouList
											   where ou.IsEveningSchool
											   select ou).Distinct()
							 .Select(ou => new { Status = OuStatusDao.GetStatus(ou, date), Ou = ou })
							 .ToLookup(pair => pair.Status, pair => pair.Ou);
											

			// A missing key gives an empty sequence from the lookup, so no school is open.
			IEnumerable<Ou> opened = ousByStatus["Открыто"];
			List<Ou> cities = opened.Where(ou => ou.Passport.IsCity).ToList();
			List<Ou> village = opened.Where(ou => !ou.Passport.IsCity).ToList();

			// The Rik76 context gets the full list, not only the evening schools.
			Rik76OuData rik76Ctx = Rik76Generator.GetContext(ouList, year, date);

			var context = new D3OuData
				{
					CityOus = cities, 
					VillageOus = village,
					Rik76OuData = rik76Ctx
				};
			return context;
		}

		/// <summary>
		/// Counts the open city and the open village evening schools that satisfy filter. A null
		/// filter counts all of them.
		/// </summary>
		private Rik76Table11Data GetRazdel1Row(string text, string rowNum, Func<Ou, bool> filter, D3OuData ctx)
		{
			if (filter == null) filter = ou => true;
			var row = new Rik76Table11Data
				{
					Text = text,
					RowNum = rowNum,
					OuCity = ctx.CityOus.Count(filter),
					OuVillage = ctx.VillageOus.Count(filter)
				};

			return row;
		}
	}

	/// <summary>
	/// Holds the shared input of both sections: the open evening schools, split by Passport.IsCity,
	/// and the Rik76 context.
	/// </summary>
	public class D3OuData
	{
		public IList<Ou> CityOus { get; set; }

		public IList<Ou> VillageOus { get; set; }

		public IList<Ou> AllNotReconOus
		{
			// Builds a new list on each read, with duplicates removed. Both lists must be set.
			get { return CityOus.Union(VillageOus).ToList(); }
		}

		public Rik76OuData Rik76OuData { get; set; }
	}
}
