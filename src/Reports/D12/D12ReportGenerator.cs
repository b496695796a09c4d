/*
 * Builds the D12 report, which counts students who left the given Ou entries between the start of
 * the previous study year and the start of the chosen one, with one row per leaving reason and a
 * count for each class band. CollectInfo stores the years and the filtered Ou list in fields.
 * FillT15 then asks GetOsh1T15ByReason for each reason row, and GetTable copies the rows into
 * D12Info. Every call to CollectInfo replaces the fields and the error list, so the other methods
 * rely on it running first. Sum adds reports from several areas row by row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.D12;
using Contracts.DTO.Reports.OSH1;
using Contracts.Utils;
using DB.Objects;
using NHibernate;

namespace DB.Reports.D12
{
	public class D12ReportGenerator : ReportGenerator
	{
		private D12SerializableData dataSources;

		private StudyYear thisYear;
		private StudyYear lastYear;
		private IList<Ou> ousList;
		private IList<Ou> validateOuList;
		#region Properties

		/// <summary>
		/// This reads from dataSources, so it is usable only after CollectInfo has created it.
		/// </summary>
		private ReportErrors Errors
		{
			get { return dataSources.Errors; }
		}

		#endregion

		public D12SerializableData CollectInfo(IList<Ou> ouList, StudyYear year)
		{
			dataSources = new D12SerializableData();
			thisYear = year;
			// Null when no study year has the previous year number, and FillT15 then leaves every
			// reason row without counts.
			lastYear = FindPreviousYear(thisYear);
			dataSources.ThisYear = year.ToDto();
			dataSources.LastYear = lastYear == null ? null : lastYear.ToDto();
			// An empty list returns with Table unset, which Sum treats as a report that adds
			// nothing.
			if (ouList.Count == 0)
			{
				return dataSources;
			}
			this.ousList = ouList;
			this.validateOuList = this.ValidateOuList();
			var oshList = FillT15();
			dataSources.Table = GetTable(oshList);
			return dataSources;
		}

		//удаляет не подходящие огранизации
		private IList<Ou> ValidateOuList()
		{
			var validateOuList = new List<Ou>();
			foreach (var ou in ousList)
			{
				// Only Ou entries that are not correction schools stay in the list, and each
				// excluded one is logged as a report-type error.
				if (!ou.IsCorrectionSchool)
				{
					validateOuList.Add(ou);
					continue;
				}
				Errors.AddError(new ReportError(ReportErrorType.ReportTypeError, string.Format("ОУ '{0}' исключено из отчета - коррекционное ОУ или не заполнен тип и вид ОУ", ou.KiasuoCodeAndName), ou.ToDto(), DbErrorType.IncorrectOuType));
			}
			return validateOuList;
		}

		#region D12

		private static List<D12Info> GetTable(IList<OSH1T15Info> oshList)
		{
			var table1 = new List<D12Info>();
			foreach (var osh1T15Info in oshList)
			{
				var info = new D12Info();
				info.D12_1 = osh1T15Info.T15_1;
				info.D12_2 = osh1T15Info.T15_2;
				info.D12_3 = osh1T15Info.T15_3;
				info.D12_4 = osh1T15Info.T15_4;
				info.D12_5 = osh1T15Info.T15_5;
				table1.Add(info);
			}
			return table1;
		}

		public IList<OSH1T15Info> FillT15()
		{
			var reasons = session.CreateQuery("from LeavingReasonTypeForOSHEx t order by t.Key").List<LeavingReasonTypeForOSHEx>();
			// Row "01" is the totals row, and the loop below adds each reason row's counts to it.
			var result = new List<OSH1T15Info> { new OSH1T15Info { T15_1 = "Всего выбыло (сумма строк 02-06, 08-15)", T15_2 = "01" } };
			var index = 2;
			foreach (var reason in reasons)
			{
				var oshT15 = lastYear == null ? new OSH1T15Info { T15_1 = reason.Text } : GetOsh1T15ByReason(reason.Key);
				// Reason rows are numbered in key order with two digits, starting at "02".
				oshT15.T15_2 = index.ToString("00");
				index++;
				// Pereevod rows are listed but left out of the totals row.
				if (reason.Key != LeavingReasonTypeForOSH.Pereevod)
				{
					result[0].T15_3 += oshT15.T15_3;
					result[0].T15_4 += oshT15.T15_4;
					result[0].T15_5 += oshT15.T15_5;
				}
				result.Add(oshT15);
			}

			return result;
		}

		private OSH1T15Info GetOsh1T15ByReason(LeavingReasonTypeForOSH oshReason)
		{
			var result = new OSH1T15Info();
			var lastYearBeginDate = lastYear.Period.BeginDate.Value;
			var thisYearBeginDate = thisYear.Period.BeginDate.Value;
			var reasons = session.CreateQuery("from LeavingReasonTypeForOSHEx").SetCacheable(true).List<LeavingReasonTypeForOSHEx>();
			result.T15_1 = reasons.First(ex => ex.Key == oshReason).Text;
			result.T15_3 = 0;
			result.T15_4 = 0;
			result.T15_5 = 0;

			IList<StudentInOu> oshStudent = new List<StudentInOu>();
			// An empty id list is not passed to the query, so the row keeps its zero counts.
			if (validateOuList.Count != 0)
			{
				// The OstalosVOu row also takes any leave whose general reason is
				// TransferToAnotherOU, and every other row excludes such leaves, so a transfer is
				// counted only in the OstalosVOu row.
				var query = string.Format(@"select so from StudentInOu so, LeaveOuOrder lo  
where (so.OrderOut.OrderInfo.OrderDate between :bDate and :eDate) and 
so.OrderOut=lo and so.Ou.Id in (:osh1OuId) and {0}",
											oshReason == LeavingReasonTypeForOSH.OstalosVOu
												? "(lo.ReasonToPlace.LeavingReasonTypeForOSH = :oshReason or lo.ReasonToPlace.LeavingReasonType = :reason)"
												: "lo.ReasonToPlace.LeavingReasonTypeForOSH = :oshReason and lo.ReasonToPlace.LeavingReasonType != :reason");
				oshStudent = session.CreateQuery(query)
									.SetParameter("bDate", lastYearBeginDate)
									.SetParameter("eDate", thisYearBeginDate)
									.SetParameter("oshReason", oshReason)
									.SetParameter("reason", LeavingReasonType.TransferToAnotherOU)
									.SetParameterList("osh1OuId", validateOuList.Select(ou => ou.Id).ToArray())
									.List<StudentInOu>();
			}

			foreach (var sio in oshStudent)
			{
				// Zero matches no band below, so a student without a known class is left out of
				// the counts.
				var studClass = 0; //помечаем этого ученика как не имеющего класса
				var outClassType = GetOutClassType(sio);
				var schoolClass = GetClass(sio.Student.Id, sio.OrderOut.OrderInfo.OrderDate.Value);
				var lastClass = sio.LastClass;
				if (schoolClass != null)
				{
					// Students in a correction class, or in a class with a set education form, are
					// skipped entirely.
					if (schoolClass.CorrectionType != null || schoolClass.EducationFormType != EducationFormType.NotSet)
					{
						continue;
					}
					studClass = (int)schoolClass.ClassType;
				}
				else
				{
					if (lastClass != null)
					{
						if (lastClass.CorrectionType != null || lastClass.EducationFormType != EducationFormType.NotSet)
						{
							continue;
						}
					}

					// The fallback is the class type on the latest StudentInClass tied to this
					// leave order.
					if (outClassType != null)
					{
						studClass = (int)(ClassType)outClassType;
					}
					else
					{
						var message = string.Format("{0} не имеет параллели", sio.Student);
						Errors.AddError(new ReportError(ReportErrorType.ReportError, message, sio.Student.ToDtoStudent(), DbErrorType.UnknownClass));
					}
				}

				// For example, class type 7 adds one to T15_4, while 0 or anything above 12 is
				// counted nowhere.
				if (studClass >= 1 && studClass <= 4)
				{
					result.T15_3 += 1;
				}

				if (studClass >= 5 && studClass <= 9)
				{
					result.T15_4 += 1;
				}

				if (studClass >= 10 && studClass <= 12)
				{
					result.T15_5 += 1;
				}
			}
			return result;
		}

		private ClassType? GetOutClassType(StudentInOu sio)
		{
			// Sorting by descending Id with one result picks the most recent matching record.
			var osc = session.CreateQuery("from StudentInClass sic where sic.OrderOut.Id = :orderOut and sic.Student.Id=:studentId order by sic.Id desc")
							   .SetParameter("orderOut", sio.OrderOut.Id)
							   .SetParameter("studentId", sio.Student.Id)
							   .SetMaxResults(1)
							   .UniqueResult<StudentInClass>();
			if (osc != null)
				return osc.ClassType;
			return null;
		}

		private SchoolClass GetClass(long studentId, DateTime date)
		{
			// The class the student was in on the order date. UniqueResult expects at most one
			// matching period.
			SchoolClass result = session.CreateQuery("select sic.SchoolClass from StudentInClass sic where sic.Student.Id=:st_id and :now between sic.Period.BeginDate and sic.Period.EndDate and sic.SchoolClass is not null")
											.SetParameter("st_id", studentId)
											.SetParameter("now", date)
											.UniqueResult<SchoolClass>();

			return result;
		}

		#endregion

		public StudyYear FindPreviousYear(StudyYear year)
		{
			// Returns null when no study year has the previous year number.
			return session.CreateQuery("from StudyYear y where y.YearNumber = :prev")
							   .SetParameter<int>("prev", year.YearNumber - 1)
							   .UniqueResult<StudyYear>();
		}

		protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
		{
			var result = CollectInfo(ouList, year);
			return result;
		}

		public override DtoReport Sum(IList<DtoReport> reports)
		{
			KAssert.IsNotNull(reports);
			KAssert.IsTrue(reports.Count > 0);
			KAssert.IsTrue(reports[0] is D12SerializableData);

			// A report of an area without eligible schools has no tables and adds nothing.
			var filled = reports.Cast<D12SerializableData>().Where(r => r.Table != null).ToList();
			if (filled.Count == 0) return reports[0];
			var report = filled[0];
			// The first table is copied into a new list, so the assignments below do not alter the
			// first report's list.
			var result = new D12SerializableData { LastYear = report.LastYear, ThisYear = report.ThisYear, Table = new List<D12Info>(report.Table) };

			foreach (var r in filled.Skip(1))
			{
				for (int i = 0; i < r.Table.Count; i++)
				{
					// Rows are matched by position, so this relies on each table listing the
					// reasons in the same order.
					result.Table[i] += r.Table[i];
				}
			}
			return result;
		}
	}
}
