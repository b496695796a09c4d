/*
 * Builds the D12 report, which counts the pupils who left the selected schools between the start
 * of the previous study year and the start of the current one, by leaving reason and by grade band
 * 1-4, 5-9 and 10-12. CollectInfo is the entry point. It fills the fields for the two years and
 * the filtered school list, and FillT15 and GetOsh1T15ByReason later read those fields through the
 * inherited session. FillT15 therefore gives meaningful counts only after CollectInfo has set
 * them. GetTable copies the rows into the report's own row type, and Sum adds several finished
 * reports together cell by cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.D12;
using Contracts.DTO.Reports2009.OSH1;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;
using NHibernate;

namespace DB.Reports2009.D12
{
	/// <summary>
	/// Keeps per-run state in instance fields, so one instance should not build two reports at the
	/// same time.
	/// </summary>
	public class D12Report2009Generator : Report2009Generator
	{
		public ISchoolClassDao SchoolClassDao { private get; set; }

		/// <summary>
		/// thisYear comes from the report date. lastYear is the year whose YearNumber is one lower.
		/// Their two BeginDates bound the window in which leaving orders are counted.
		/// </summary>
		private StudyYear thisYear;
		private StudyYear lastYear;

		/// <summary>
		/// Replaced on every CollectInfo call. Errors writes into it, so errors from one run stay
		/// with that run's result.
		/// </summary>
		private DtoD12SerializableData dataSources;
		private IList<Ou> ousList;
		/// <summary>
		/// Holds the selected schools minus the correction schools. All leaver queries are limited
		/// to these ids.
		/// </summary>
		private IList<Ou> validateOuList;
		private ReportErrors Errors
		{
			get { return dataSources.Errors; }
		}

		/// <summary>
		/// Throws if no study year covers date. The output header uses the passed year, while the
		/// counting window is derived from the year found by date.
		/// </summary>
		public DtoD12SerializableData CollectInfo(IList<Ou> ouList, StudyYear year, DateTime date)
		{
			dataSources = new DtoD12SerializableData();
			// Ищем текущий учебный год
			thisYear = StudyYearDao.GetByDate(date);

			if (thisYear == null)
			{
				throw new Exception(String.Format("В базе нет учебного года на дату {0}", date.ToShortDateString()));
			}

			// A null result here, when there is no year numbered one less, leaves LastYear null
			// and the reason rows without leavers.
			lastYear = FindPreviousYear(thisYear);

			dataSources.ThisYear = year.ToDto();
			dataSources.LastYear = lastYear == null ? null : lastYear.ToDto();

			// Если не выделено ни одной школы
			if (ouList.Count == 0)
				return dataSources;

			this.ousList = ouList;

			// Проверка и формирование списока школ не вошедших в отчет
			validateOuList = ValidateOuList();

			// FillT15 needs thisYear, lastYear and validateOuList, which are set above.
			IList<DtoOSH1T15Info> oshList = FillT15();
			dataSources.Table = GetTable(oshList);

			return dataSources;
		}

		private IList<Ou> ValidateOuList()
		{
			IList<Ou> ouList = new List<Ou>();

			foreach (Ou ou in this.ousList)
			{
				if (ou.IsCorrectionSchool == true)
				{
					//Добавляем коррекционные ОУ в список ошибок
					Errors.AddError(new ReportError(ReportErrorType.Danger,
						String.Format("ОУ '{0}' исключено из отчета - коррекционное ОУ или не заполнен тип и вид ОУ", ou.KiasuoCodeAndName),
						ou.ToDto(), DbErrorType.NotValidOus));
				}
				else
				{
					ouList.Add(ou);
				}
			}
			return ouList;
		}

		/// <summary>
		/// Copies the row text, the row code and the three band counts one to one. It keeps row
		/// order, which Sum relies on when it adds tables by index.
		/// </summary>
		private static List<DtoD12Info> GetTable(IList<DtoOSH1T15Info> oshList)
		{
			// Из oshList набираем ячейки для отчета

			List<DtoD12Info> table = new List<DtoD12Info>();
			foreach (DtoOSH1T15Info oshInfo in oshList)
			{
				DtoD12Info d12 = new DtoD12Info();
				d12.D12_1 = oshInfo.T15_1; // номер строки 
				d12.D12_2 = oshInfo.T15_2; // код строки
				d12.D12_3 = oshInfo.T15_3; // 1-4 классы
				d12.D12_4 = oshInfo.T15_4; // 5-9 классы
				d12.D12_5 = oshInfo.T15_5; // 10-12 классы
				table.Add(d12);
			}
			return table;
		}

		/// <summary>
		/// Row 01 is the total. Each leaving reason then gets one row, in ascending Key order,
		/// numbered from 02.
		/// </summary>
		public IList<DtoOSH1T15Info> FillT15()
		{
			IList<LeavingReasonTypeForOSHEx> allReasons = session.CreateQuery("from LeavingReasonTypeForOSHEx t order by t.Key")
				.List<LeavingReasonTypeForOSHEx>();

			var list = new List<DtoOSH1T15Info>() {
				new DtoOSH1T15Info{T15_1 = "Всего выбыло (сумма строк 02-06, 08-15)", T15_2 = "01"}
			};

			// With five reasons, the codes are 02, 03, 04, 05 and 06, because numRow is formatted
			// as two digits.
			int numRow = 2;
			foreach (LeavingReasonTypeForOSHEx reason in allReasons)
			{
				// Without a previous year there is no counting window, so the row carries only the
				// reason text.
				var oshT15Info = lastYear == null ? new DtoOSH1T15Info { T15_1 = reason.Text } : GetOsh1T15ByReason(reason.Key);
				oshT15Info.T15_2 = numRow.ToString("00");
				numRow++;
				// Counts for OtherReasons appear in their own row but are left out of the row 01
				// total.
				if (reason.Key != LeavingReasonTypeForOSH.OtherReasons)
				{
					list[0].T15_3 += oshT15Info.T15_3;
					list[0].T15_4 += oshT15Info.T15_4;
					list[0].T15_5 += oshT15Info.T15_5;
				}
				list.Add(oshT15Info);
			}
			return list;
		}

		/// <summary>
		/// Counts, for one reason, the leaving orders dated from the previous year's BeginDate
		/// through the current year's BeginDate, both ends included by the between clause. Each
		/// leaver adds 1 to the column of their grade band.
		/// </summary>
		private DtoOSH1T15Info GetOsh1T15ByReason(LeavingReasonTypeForOSH oshReason)
		{
			var osh = new DtoOSH1T15Info();

			DateTime bDate = lastYear.Period.BeginDate.Value;
			DateTime eDate = thisYear.Period.BeginDate.Value;

			var dtoValues = session.CreateQuery("from LeavingReasonTypeForOSHEx").SetCacheable(true)
														 .List<LeavingReasonTypeForOSHEx>();
			// First throws if no reason entry has this key.
			osh.T15_1 = dtoValues.First(ex => ex.Key == oshReason).Text;
			osh.T15_3 = 0;
			osh.T15_4 = 0;
			osh.T15_5 = 0;

			IList<StudentInOu> studentForDelete;

			// An empty school list would give an empty IN list, so the query is skipped and no one
			// is counted.
			if (validateOuList.Count != 0)
			{
				// выбираем тех которые выбыли соответственно текущей причине или не соответствующие всем остальным причинам
				var s =
					string.Format(
						@"select so from StudentInOu so, LeaveOuOrder lo  
                        where (so.OrderOut.OrderInfo.OrderDate between :bDate and :eDate) and 
                        so.OrderOut=lo and so.Ou.Id in (:osh1OuId) and {0}",
						oshReason == LeavingReasonTypeForOSH.ToOtherSchool
							? "(lo.ReasonToPlace.LeavingReasonTypeForOSH = :oshReason or lo.ReasonToPlace.LeavingReasonType = :reason)"
							: "lo.ReasonToPlace.LeavingReasonTypeForOSH = :oshReason and lo.ReasonToPlace.LeavingReasonType != :reason");
				// Leavers whose general reason is the transfer type are counted only under
				// ToOtherSchool, whatever their own reason is. Every other reason excludes them,
				// so a transfer is never counted twice.
				studentForDelete = session.CreateQuery(s)
					.SetParameter("bDate", bDate)
					.SetParameter("eDate", eDate)
					.SetParameter("oshReason", oshReason)
					.SetParameter("reason", LeavingReasonType.Переход)
					.SetParameterList("osh1OuId", validateOuList.Select(ou => ou.Id).ToArray())
					.List<StudentInOu>();
			}
			else
				studentForDelete = new List<StudentInOu>();
			// запрос для получения всех школ начальных классов
			var ousBegin = from ou in validateOuList where ou.IsBeginnerSchool() 
                           select ou;
			//удаление тех которые имеют приказы перевода в выпускники
			foreach (Ou ou in ousBegin)
			{
				// For a school with beginner classes, these are the pupils named in orders that
				// move them to the Graduate class type within the same window.
				var query = @"select sto.Student from StudentToOrder sto, MoveToNextClassOrder mn
                        where
                        sto.Order.Id = mn.Id and
                        sto.Order.OrderInfo.OrderDate between :bDate and :eDate and                                
                        sto.Order.OrderInfo.Ou.Id =:ouId and
                        mn.NewClassType = :classType";
				IList<Student> studentsWithMoveNextClassOrder = session.CreateQuery(query)
					.SetParameter("classType", ClassType.Graduate)
					.SetParameter("bDate", bDate)
					.SetParameter("eDate", eDate)
					.SetParameter("ouId", ou.Id)
					.List<Student>();
				// Drops those pupils from the whole leaver list, not only from that school's
				// leavers. The lookup repeats for each beginner school.
				studentForDelete = studentForDelete.Where(s => !studentsWithMoveNextClassOrder.Contains(s.Student)).ToList();
			}
			// выбираем учеников которые выбыли по причине одной из 15
			foreach (StudentInOu s in studentForDelete)
			{
				// вычисляем параллель выпуска ученика
				int studentclass = 0;
				// A missing class type logs a Critical error and leaves studentclass at 0.
				var out_class = GetOutClassType(s);
				if (out_class != null){
					studentclass = (Int32) out_class;
				}
				else
				{
					//Добавляем всех учеников не имеющих параллели в список ошибок
					var endingNoPrallel = String.Format("{0} не имеет параллели", s.Student);
					Errors.AddError(new ReportError(ReportErrorType.Critical, endingNoPrallel, s.Student.ToDtoStudent(), DbErrorType.StudentWithoutType));
				}
				// The class held on the order date is used first. LastClass is the fallback.
				var ouOut = GetClass(s.Student.Id, s.OrderOut.OrderInfo.OrderDate.Value) ?? s.LastClass;

				// If neither class is found, the correction, education-form and evening-school
				// checks are all skipped and the pupil is counted.
				if (ouOut != null)
				{	
					// ученики коррекционных классов, классов с иной формой обучения и вечерних школ не участвуют в подсчете
					if (ouOut.CorrectionType != null || ouOut.EducationFormType != EducationFormType.Form || s.Ou.IsEveningSchool)
					{
						continue;
					}
				}
				// в зависимости от параллели прирастаем соответствующий элемент
				if (studentclass >= 1 && studentclass <= 4)
				{
					// The bands use the numeric value of ClassType. A value of 0 or anything above
					// 12 falls in no band, so the pupil is not counted.
					osh.T15_3 += 1;
				}
				if (studentclass >= 5 && studentclass <= 9)
				{
					osh.T15_4 += 1;
				}
				if (studentclass >= 10 && studentclass <= 12)
				{
					osh.T15_5 += 1;
				}
			}
			return osh;
		}

		// возвращает тип классов из приказа выбытия
		private ClassType? GetOutClassType(StudentInOu sio)
		{
			// Takes the enrollment with the highest Id that was closed by this leaving order.
			// SetMaxResults(1) keeps UniqueResult from failing on several matches.
			var studentInClass = session.CreateQuery("from StudentInClass sic where sic.OrderOut.Id = :orderOut and sic.Student.Id=:studentId order by sic.Id desc")
				.SetParameter("orderOut", sio.OrderOut.Id)
				.SetParameter("studentId", sio.Student.Id)
				.SetMaxResults(1)
				.UniqueResult<StudentInClass>();
			return studentInClass != null ? (ClassType?)studentInClass.ClassType : null;
		}

		//получение класса из поступления в класс или последнего класса
		private SchoolClass GetClass(long studentId, DateTime date)
		{
			// UniqueResult throws if the pupil has more than one class period covering date.
			return session.CreateQuery("select sic.SchoolClass from StudentInClass sic where sic.Student.Id=:st_id and :now between sic.Period.BeginDate and sic.Period.EndDate and sic.SchoolClass is not null")
			                      .SetParameter("st_id", studentId).SetParameter("now", date).UniqueResult<SchoolClass>();
		}

		/// <summary>
		/// Returns null when no year has YearNumber minus one. It throws if several years do.
		/// </summary>
		public StudyYear FindPreviousYear(StudyYear year)
		{
			// Находим предыдущий учебный год
			return session.CreateQuery("from StudyYear y where y.YearNumber = :prev")
								  .SetParameter("prev", year.YearNumber - 1)
								  .UniqueResult<StudyYear>();
		}

		protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year, DateTime date)
		{
			DtoReport sourceData = CollectInfo(ouList, year, date);

			return sourceData;
		}

		///соединяем отчеты в один
		public DtoReport Sum(IList<DtoReport> reports)
		{
			// All reports must be D12 results.
			KAssert.IsNotNull(reports);
			KAssert.IsTrue(reports.Count>0);
			KAssert.IsTrue(reports[0] is DtoD12SerializableData);
			// A report of an area without eligible schools has no tables and adds nothing.
			var filled = reports.Cast<DtoD12SerializableData>().Where(r => r.Table != null).ToList();
			// If no report has a table, the first report is returned as it is.
			if (filled.Count == 0) return reports[0];
			var firstReport = filled[0];
			
			// The year headers are taken from the first filled report. The table list is a new
			// list, so replacing its rows does not touch that report's list.
			var result = new DtoD12SerializableData()
			             	{
			             		LastYear = firstReport.LastYear,
			             		ThisYear = firstReport.ThisYear,
			             		Table = new List<DtoD12Info>(firstReport.Table)
			             	};
			//плюсуем со второго, т.к. первый уже в результате
			foreach (DtoD12SerializableData report in filled.Skip(1))
			{
				// Rows are added by position, so every table must list the rows in the same order,
				// and no later table may be longer than the first.
				for (var i = 0; i < report.Table.Count; i++)
				{
					result.Table[i] = result.Table[i] + report.Table[i];
				}
			}
			return result;
		}
	}
}
