/*
 * Builds a student movement report over a date period for a list of institutions (Ou) in three
 * tables. Table 1 counts students who left, per leaving reason and place and per grade 1–12. Table
 * 2 counts arrivals per where-from source and grade. Table 3 gives, per grade and for grade
 * subtotals, the counts of leavers, arrivals and exclusions, plus head counts near the start and
 * end of the period. Generate first stores the period and three class-kind flags in fields; every
 * counting method reads them through GetEdFormTypes and IncrementByEdFormTypeAndCorType. Each
 * count runs HQL on the inherited session over chunks of at most 999 institutions, then filters
 * the returned StudentInOu rows in memory.
 */
using System.Collections.Generic;
using System;
using System.Collections;

using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.Movement;
using Contracts.Services;
using DB.Objects;
using Contracts.DTO.Components;
using System.Linq;

namespace DB.Reports.Movement
{
	public class MovementReportGenerator : ReportGenerator
	{
		/// <summary>
		/// Has to be assigned before Generate gets Table 1 rows, because the ReasonTypes and
		/// PlaceTypes getters call it on first use to load their dictionaries.
		/// </summary>
		public IDictionaryService DictionaryService { private get; set; }

		/// <summary>
		/// Period start. Generate sets it, and the table builders pass it to every count query, so
		/// those builders only see the right period after Generate has run.
		/// </summary>
		private DateTime date1;
		/// <summary>
		/// Period end, set by Generate together with date1 and read in the same places.
		/// </summary>
		private DateTime date2;
		
		/// <summary>
		/// Report options copied from Generate's arguments. GetEdFormTypes and
		/// IncrementByEdFormTypeAndCorType read them to decide which students are counted, so they
		/// must be set before any count is taken.
		/// </summary>
		private bool needCorClass;
		private bool needDayClass;
		private bool needEvnCLass;

		/// <summary>
		/// Cache for the leaving-reason dictionary. It stays null until first read and is then
		/// reused for the lifetime of this generator instance.
		/// </summary>
		private EnumDict<LeavingReasonType, LeavingReasonTypeEx> reasonType;
		/// <summary>
		/// Loads the dictionary from DictionaryService on the first access only. Later reads return
		/// the cached instance, even across several Generate calls.
		/// </summary>
		private EnumDict<LeavingReasonType, LeavingReasonTypeEx> ReasonTypes
		{
			get
			{
				if( reasonType == null )
				{
					reasonType = this.DictionaryService.GetEnum<LeavingReasonType, LeavingReasonTypeEx>();
				}
				return reasonType;
			}
		}

		/// <summary>
		/// Cache for the leaving-place dictionary, filled the same lazy way as the reason cache.
		/// </summary>
		private EnumDict<LeavingPlaceType, LeavingPlaceTypeEx> placeType;
		/// <summary>
		/// Same lazy pattern as ReasonTypes. Table 1 uses it to turn a LeavingPlaceType into
		/// display text.
		/// </summary>
		private EnumDict<LeavingPlaceType, LeavingPlaceTypeEx> PlaceTypes
		{
			get
			{
				if( placeType == null )
				{
					placeType = this.DictionaryService.GetEnum<LeavingPlaceType, LeavingPlaceTypeEx>();
				}
				return placeType;
			}
		}



		//таблица (номер класса, минклассов, максклассов) для таблицы 3 отчета
		static private readonly ClassNumber[] classNumberList = new[]
		        {
		            new ClassNumber("1 класс", 1, 1),
		            new ClassNumber("2 класс", 2, 2),
		            new ClassNumber("3 класс", 3, 3),
		            new ClassNumber("4 класс", 4, 4),
		            new ClassNumber("1-4 класс", 1, 4),
		            new ClassNumber("5 класс", 5, 5),
		            new ClassNumber("6 класс", 6, 6),
		            new ClassNumber("7 класс", 7, 7),
		            new ClassNumber("8 класс", 8, 8),
		            new ClassNumber("9 класс", 9, 9),
		            new ClassNumber("5-9 класс", 5, 9),
		            new ClassNumber("10 класс", 10, 10),
		            new ClassNumber("11 класс", 11, 11),
		            new ClassNumber("12 класс", 12, 12),
		            new ClassNumber("10-12 класс", 10, 12),
		            new ClassNumber("Всего", 1, 12)                  
		        };

		/// <summary>
		/// The base-class entry point is not supported for this report and always throws. Callers
		/// must use Generate, which takes the class-kind flags and an explicit date range instead
		/// of a study year.
		/// </summary>
		protected override DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
		{
			throw new NotImplementedException("Отчет генерируется другим методом");
		}

		/// <summary>
		/// Table 1 and Table 2 are returned and assigned here. GetTable3 instead writes its seven
		/// parts straight into the report object.
		/// </summary>
		public DtoMovementSerializableDate Generate(bool corClass, bool dayClass, bool evnclass, DateTime beginDate, DateTime endDate, IList<Ou> ouList)
		{
			var report = new DtoMovementSerializableDate();
			// Period is filled in before the empty check, so even an empty result still carries
			// the requested dates.
			report.Period = new Period(beginDate, endDate);

			// With no institutions, the report is returned with only Period set, and no queries
			// run.
			if (ouList.Count == 0)
				return report;

			// The fields are assigned before any table is built, because every table method and
			// the count filters read these fields instead of taking parameters.
			date1 = beginDate;
			date2 = endDate;

			needCorClass = corClass;
			needDayClass = dayClass;
			needEvnCLass = evnclass;

			report.Table1 = GetTable1(ouList);

			report.Table2 = GetTable2(ouList);

			GetTable3(ouList, report);

			return report;
		}

		/// <summary>
		/// Таблица 1
		/// </summary>
		/// <param name="ouList">Список учреждений</param>
		private IList<DtoMovement> GetTable1(IList<Ou> ouList)
		{
			// Each row of Table 1 is one distinct reason/place pair. It holds twelve per-grade
			// counts, three grade-band subtotals and a grand total. Each per-grade count issues
			// its own set of chunked queries, so one row costs twelve query rounds.
			var dtoMovements = new List<DtoMovement>();
			// The pairs come from leave orders dated in the period with no institution filter. A
			// pair can therefore appear with all counts zero for the selected institutions.
			var reasonToPlaceTypeList = GetOutReasonAndPlaceId(date1, date2);
			foreach (var reasonAndPlace in reasonToPlaceTypeList)
			{
				var dtoMovement = new DtoMovement();
				// Reason and place enums are turned into text through the lazily loaded
				// dictionaries, which is why DictionaryService must be set.
				dtoMovement.Reason = ReasonTypes[reasonAndPlace.LeavingReasonType].Text;
				dtoMovement.Place = PlaceTypes[reasonAndPlace.LeavingPlaceType].Text;
				// Grade 1 count for this reason/place. The calls below repeat it for grades 2 to
				// 12 with only the grade number changed.
				dtoMovement.StudentCountClass1 = GetStudentOutCountByReasonPlaceParallel(reasonAndPlace.LeavingReasonType,
				                                                                         reasonAndPlace.LeavingPlaceType,
				                                                                         1, date1, date2, ouList);
				dtoMovement.StudentCountClass2 = GetStudentOutCountByReasonPlaceParallel(reasonAndPlace.LeavingReasonType,
																								 reasonAndPlace.LeavingPlaceType,
																								 2, date1, date2, ouList);

				dtoMovement.StudentCountClass3 = GetStudentOutCountByReasonPlaceParallel(reasonAndPlace.LeavingReasonType,
																								 reasonAndPlace.LeavingPlaceType,
																								 3, date1, date2, ouList);

				dtoMovement.StudentCountClass4 = GetStudentOutCountByReasonPlaceParallel(reasonAndPlace.LeavingReasonType,
																								 reasonAndPlace.LeavingPlaceType,
																								 4, date1, date2, ouList);

				dtoMovement.StudentCountClass5 = GetStudentOutCountByReasonPlaceParallel(reasonAndPlace.LeavingReasonType,
																								 reasonAndPlace.LeavingPlaceType,
																								 5, date1, date2, ouList);

				dtoMovement.StudentCountClass6 = GetStudentOutCountByReasonPlaceParallel(reasonAndPlace.LeavingReasonType,
																								 reasonAndPlace.LeavingPlaceType,
																								 6, date1, date2, ouList);

				dtoMovement.StudentCountClass7 = GetStudentOutCountByReasonPlaceParallel(reasonAndPlace.LeavingReasonType,
																								 reasonAndPlace.LeavingPlaceType,
																								 7, date1, date2, ouList);

				dtoMovement.StudentCountClass8 = GetStudentOutCountByReasonPlaceParallel(reasonAndPlace.LeavingReasonType,
																								 reasonAndPlace.LeavingPlaceType,
																								 8, date1, date2, ouList);

				dtoMovement.StudentCountClass9 = GetStudentOutCountByReasonPlaceParallel(reasonAndPlace.LeavingReasonType,
																								 reasonAndPlace.LeavingPlaceType,
																								 9, date1, date2, ouList);

				dtoMovement.StudentCountClass10 = GetStudentOutCountByReasonPlaceParallel(reasonAndPlace.LeavingReasonType,
																								 reasonAndPlace.LeavingPlaceType,
																								 10, date1, date2, ouList);

				dtoMovement.StudentCountClass11 = GetStudentOutCountByReasonPlaceParallel(reasonAndPlace.LeavingReasonType,
																								 reasonAndPlace.LeavingPlaceType,
																								 11, date1, date2, ouList);

				dtoMovement.StudentCountClass12 = GetStudentOutCountByReasonPlaceParallel(reasonAndPlace.LeavingReasonType,
																								 reasonAndPlace.LeavingPlaceType,
																								 12, date1, date2, ouList);

				// Band subtotals are summed from the per-grade counts and not queried. For
				// example, grades 1–4 counts of 2, 0, 1 and 3 give StudentCountClass1_4 = 6.
				dtoMovement.StudentCountClass1_4 = dtoMovement.StudentCountClass1 + dtoMovement.StudentCountClass2
				                                   + dtoMovement.StudentCountClass3 +
				                                   dtoMovement.StudentCountClass4;
				dtoMovement.StudentCountClass5_9 = dtoMovement.StudentCountClass5 + dtoMovement.StudentCountClass6
				                                   + dtoMovement.StudentCountClass7 + dtoMovement.StudentCountClass8
				                                   +
				                                   dtoMovement.StudentCountClass9;
				dtoMovement.StudentCountClass10_12 = dtoMovement.StudentCountClass10 + dtoMovement.StudentCountClass11
				                                     + dtoMovement.StudentCountClass12;
				// The grand total adds the three band subtotals, so it always equals the sum of
				// the twelve grade counts.
				dtoMovement.StudentCountClass1_12 = dtoMovement.StudentCountClass1_4 + dtoMovement.StudentCountClass5_9
				                                    + dtoMovement.StudentCountClass10_12;

				dtoMovements.Add(dtoMovement);
			}

			return dtoMovements;
		}

		/// <summary>
		/// Таблица 2
		/// </summary>
		/// <param name="ouList">Список Ou, выбранные пользователем</param>
		private IList<DtoMovement> GetTable2(IList<Ou> ouList)
		{
			// Each row of Table 2 is one arrival source. Its per-grade counts come from
			// GetStudentInCountByReasonPlaceParallel, and its subtotals are derived the same way
			// as in Table 1.
			var movements = new List<DtoMovement>();

			// Sources are the distinct WhereFrom values of EnterOldOrder records dated in the
			// period. As in Table 1, this list is not limited to the selected institutions.
			IList<WhereFromType> whereList = GetInWhereFrom(date1, date2);

			foreach (var whereFromType in whereList)
			{
				var newMovement = new DtoMovement();
				// The source text goes into the Reason column. Place is not set for arrival rows.
				newMovement.Reason = whereFromType.Text;
				// Each grade's count is added onto the freshly created row, one query round per
				// grade.
				newMovement.StudentCountClass1 += GetStudentInCountByReasonPlaceParallel(whereFromType, 1, date1, date2, ouList);
				newMovement.StudentCountClass2 += GetStudentInCountByReasonPlaceParallel(whereFromType, 2, date1, date2, ouList);
				newMovement.StudentCountClass3 += GetStudentInCountByReasonPlaceParallel(whereFromType, 3, date1, date2, ouList);
				newMovement.StudentCountClass4 += GetStudentInCountByReasonPlaceParallel(whereFromType, 4, date1, date2, ouList);
				newMovement.StudentCountClass5 += GetStudentInCountByReasonPlaceParallel(whereFromType, 5, date1, date2, ouList);
				newMovement.StudentCountClass6 += GetStudentInCountByReasonPlaceParallel(whereFromType, 6, date1, date2, ouList);
				newMovement.StudentCountClass7 += GetStudentInCountByReasonPlaceParallel(whereFromType, 7, date1, date2, ouList);
				newMovement.StudentCountClass8 += GetStudentInCountByReasonPlaceParallel(whereFromType, 8, date1, date2, ouList);
				newMovement.StudentCountClass9 += GetStudentInCountByReasonPlaceParallel(whereFromType, 9, date1, date2, ouList);
				newMovement.StudentCountClass10 += GetStudentInCountByReasonPlaceParallel(whereFromType, 10, date1, date2, ouList);
				newMovement.StudentCountClass11 += GetStudentInCountByReasonPlaceParallel(whereFromType, 11, date1, date2, ouList);
				newMovement.StudentCountClass12 += GetStudentInCountByReasonPlaceParallel(whereFromType, 12, date1, date2, ouList);
				// Subtotals and the total are derived from the twelve grade counts, exactly as in
				// Table 1.
				newMovement.StudentCountClass1_4 = newMovement.StudentCountClass1 + newMovement.StudentCountClass2
					+ newMovement.StudentCountClass3 + newMovement.StudentCountClass4;
				newMovement.StudentCountClass5_9 = newMovement.StudentCountClass5 + newMovement.StudentCountClass6
					+ newMovement.StudentCountClass7 + newMovement.StudentCountClass8 + newMovement.StudentCountClass9;
				newMovement.StudentCountClass10_12 = newMovement.StudentCountClass10 + newMovement.StudentCountClass11
					+ newMovement.StudentCountClass12;
				newMovement.StudentCountClass1_12 = newMovement.StudentCountClass1_4 + newMovement.StudentCountClass5_9 +
					newMovement.StudentCountClass10_12;

				movements.Add(newMovement);
			}

			return movements;
		}

		/// <summary>
		/// Таблица 3 
		/// </summary>
		/// <param name="ouList">Список учреждений, выбранные пользователем</param>
		/// <param name="result">Результирующий Dto</param>
		private void GetTable3(IList<Ou> ouList, DtoMovementSerializableDate result)
		{
			// tableArray is filled in the order of classNumberList. Indexes 0–3 hold grades 1–4, 4
			// is the 1–4 subtotal, 5–9 hold grades 5–9, 10 is the 5–9 subtotal, 11–13 hold grades
			// 10–12, 14 is the 10–12 subtotal and 15 is the total.
			var tableArray = new DtoMovementTable3[classNumberList.Length];

			int i = 0;
			foreach (var classNumber in classNumberList)
			{
				// IsSummRow starts empty for plain grade rows. Subtotal rows below overwrite it
				// with "Bold".
				var tableRow3 = new DtoMovementTable3 { IsSummRow = "" };

				// Subtotal rows read entries already stored at lower indexes. This works only
				// because every grade precedes its subtotal in classNumberList, so reordering that
				// list would make these sums read null rows.
				if (classNumber.Text == "1-4 класс")
				{
					tableRow3.ClassNumber = classNumber.Text;
					tableRow3.IsSummRow = "Bold";
					tableRow3.StudentOut = tableArray[0].StudentOut + tableArray[1].StudentOut +
						tableArray[2].StudentOut + tableArray[3].StudentOut;
					tableRow3.StudentIn = tableArray[0].StudentIn + tableArray[1].StudentIn + tableArray[2].StudentIn +
										  tableArray[3].StudentIn;
					tableRow3.StudentCountBeginPeriod = tableArray[0].StudentCountBeginPeriod + tableArray[1].StudentCountBeginPeriod
						+ tableArray[2].StudentCountBeginPeriod + tableArray[3].StudentCountBeginPeriod;
					tableRow3.StudentCountEndPeriod = tableArray[0].StudentCountEndPeriod + tableArray[1].StudentCountEndPeriod +
						tableArray[2].StudentCountEndPeriod + tableArray[3].StudentCountEndPeriod;
					tableRow3.StudentExclude = tableArray[0].StudentExclude + tableArray[1].StudentExclude
						+ tableArray[2].StudentExclude + tableArray[3].StudentExclude;
				}

				// The 5–9 subtotal sums indexes 5 to 9. It skips index 4, which holds the 1–4
				// subtotal.
				if (classNumber.Text == "5-9 класс")
				{
					tableRow3.ClassNumber = classNumber.Text;
					tableRow3.IsSummRow = "Bold";
					tableRow3.StudentOut = tableArray[5].StudentOut + tableArray[6].StudentOut + tableArray[7].StudentOut +
											tableArray[8].StudentOut + tableArray[9].StudentOut;
					tableRow3.StudentIn = tableArray[5].StudentIn + tableArray[6].StudentIn + tableArray[7].StudentIn +
										  tableArray[8].StudentIn + tableArray[9].StudentIn;
					tableRow3.StudentCountBeginPeriod = tableArray[5].StudentCountBeginPeriod + tableArray[6].StudentCountBeginPeriod
						 + tableArray[7].StudentCountBeginPeriod + tableArray[8].StudentCountBeginPeriod
						 + tableArray[9].StudentCountBeginPeriod;
					tableRow3.StudentCountEndPeriod = tableArray[5].StudentCountEndPeriod + tableArray[6].StudentCountEndPeriod +
						 tableArray[7].StudentCountEndPeriod + tableArray[8].StudentCountEndPeriod + tableArray[9].StudentCountEndPeriod;
					tableRow3.StudentExclude = tableArray[5].StudentExclude + tableArray[6].StudentExclude + tableArray[7].StudentExclude
						 + tableArray[8].StudentExclude + tableArray[9].StudentExclude;
				}

				// The 10–12 subtotal sums indexes 11 to 13.
				if (classNumber.Text == "10-12 класс")
				{
					tableRow3.ClassNumber = classNumber.Text;
					tableRow3.IsSummRow = "Bold";
					tableRow3.StudentOut = tableArray[11].StudentOut + tableArray[12].StudentOut +
						tableArray[13].StudentOut;
					tableRow3.StudentIn = tableArray[11].StudentIn + tableArray[12].StudentIn +
										  tableArray[13].StudentIn;
					tableRow3.StudentCountBeginPeriod = tableArray[11].StudentCountBeginPeriod + tableArray[12].StudentCountBeginPeriod
						+ tableArray[13].StudentCountBeginPeriod;
					tableRow3.StudentCountEndPeriod = tableArray[11].StudentCountEndPeriod +
						 tableArray[12].StudentCountEndPeriod + tableArray[13].StudentCountEndPeriod;
					tableRow3.StudentExclude = tableArray[11].StudentExclude + tableArray[12].StudentExclude
						 + tableArray[13].StudentExclude;
				}

				// The total adds the three subtotal rows (4, 10, 14) rather than the single
				// grades, so each grade is counted exactly once.
				if (classNumber.Text == "Всего")
				{
					tableRow3.ClassNumber = classNumber.Text;
					tableRow3.IsSummRow = "Bold";
					tableRow3.StudentOut = tableArray[4].StudentOut + tableArray[10].StudentOut + tableArray[14].StudentOut;
					tableRow3.StudentIn = tableArray[4].StudentIn + tableArray[10].StudentIn + tableArray[14].StudentIn;
					tableRow3.StudentCountBeginPeriod = tableArray[4].StudentCountBeginPeriod + tableArray[10].StudentCountBeginPeriod
						 + tableArray[14].StudentCountBeginPeriod;
					tableRow3.StudentCountEndPeriod = tableArray[4].StudentCountEndPeriod + tableArray[10].StudentCountEndPeriod +
						 tableArray[14].StudentCountEndPeriod;
					tableRow3.StudentExclude = tableArray[4].StudentExclude + tableArray[10].StudentExclude
						 + tableArray[14].StudentExclude;
				}

				// Plain grade rows come here. For them MinNumber equals MaxNumber, so each range
				// query covers a single grade.
				if (classNumber.Text != "1-4 класс" && classNumber.Text != "5-9 класс" && classNumber.Text != "10-12 класс" &&
					classNumber.Text != "1-12 класс" && classNumber.Text != "Всего")
				{
					tableRow3.ClassNumber = classNumber.Text;
					// Leavers, arrivals and exclusions are queried separately for this grade over
					// the whole period.
					tableRow3.StudentOut = GetStudentOutCount(classNumber.MinNumber, classNumber.MaxNumber, date1, date2, ouList);
					tableRow3.StudentIn = GetStudentInCount(classNumber.MinNumber, classNumber.MaxNumber, date1, date2, ouList);
					tableRow3.StudentExclude = GetStudentExcludeCount(classNumber.MinNumber, classNumber.MaxNumber, date1, date2, ouList);
					// Head counts are taken at moments shifted one hour inside the period. For
					// example, a begin date at 00:00 is sampled at 01:00, and an end date at 00:00
					// is sampled at 23:00 of the previous day.
					tableRow3.StudentCountBeginPeriod = GetStudentCountByClass(classNumber.MinNumber, classNumber.MaxNumber, date1.AddHours(1), ouList);
					tableRow3.StudentCountEndPeriod = GetStudentCountByClass(classNumber.MinNumber, classNumber.MaxNumber, date2.AddHours(-1), ouList);
				}
				// Row i always lines up with classNumberList[i], which the subtotal branches rely
				// on.
				tableArray[i] = tableRow3;
				i++;
			}

			// The sixteen rows are split into seven groups for the output: grades 1–4, their
			// subtotal, grades 5–9, their subtotal, grades 10–12, their subtotal and the total
			// row.
			DtoMovementTable3[] table31 = { tableArray[0], tableArray[1], tableArray[2], tableArray[3] };
			DtoMovementTable3[] table32 = { tableArray[4] };
			DtoMovementTable3[] table33 = { tableArray[5], tableArray[6], tableArray[7], tableArray[8], tableArray[9] };
			DtoMovementTable3[] table34 = { tableArray[10] };
			DtoMovementTable3[] table35 = { tableArray[11], tableArray[12], tableArray[13] };
			DtoMovementTable3[] table36 = { tableArray[14] };
			DtoMovementTable3[] table37 = { tableArray[15] };


			result.Table3_1 = table31;
			result.Table3_2 = table32;
			result.Table3_3 = table33;
			result.Table3_4 = table34;
			result.Table3_5 = table35;
			result.Table3_6 = table36;
			result.Table3_7 = table37;
		}


		/// <summary>
		/// Возвращает места прибытия за период
		/// </summary>
		private IList<WhereFromType> GetInWhereFrom(DateTime date1, DateTime date2)
		{
			// Distinct arrival sources of EnterOldOrder records whose order date falls in the
			// inclusive range. Neither institution nor order type is filtered here.
			var result = session.CreateQuery(@"select distinct eo.WhereFrom
                from EnterOldOrder eo
                where eo.OrderInfo.OrderDate between :beginDate and :endDate")
					.SetParameter("beginDate", date1)
					.SetParameter("endDate", date2)
					.List<WhereFromType>();

			return result;
		}

		/// <summary>
		/// Возвращает причины и места выбытия за период
		/// </summary>
		protected virtual IList<ReasonToPlaceType> GetOutReasonAndPlaceId(DateTime beginDate, DateTime endDate)
		{
			// Distinct reason/place pairs of leave orders in the inclusive date range, limited to
			// orders of type LeaveOuOrder.
			var result = session.CreateQuery(@"select distinct lo.ReasonToPlace           
                from LeaveOuOrder as lo
                where lo.OrderInfo.OrderDate between :beginDate and :endDate and
                lo.OrderInfo.OrderType = :orderType")
					.SetParameter("beginDate", beginDate)
					.SetParameter("endDate", endDate)
					.SetParameter("orderType", OrderType.LeaveOuOrder)
					.List<ReasonToPlaceType>();
			return result;
		}

		/// <summary>
		/// Выбывших в параллели, с причиной выбытия и местом выбытия
		/// </summary>
		protected virtual int GetStudentOutCountByReasonPlaceParallel(LeavingReasonType Reason, LeavingPlaceType Place, int paralell,
			DateTime beginDate, DateTime endDate, IList<Ou> ouList)
		{
			// Counts a student as leaving in a grade when their institution membership and their
			// class membership were both closed by the same leave order with the given reason and
			// place. The order must be dated in the period, and the class period must end within
			// it.
			long result = 0;
			var eduFormTypes = GetEdFormTypes();
			// Institutions are handled in chunks of 999 ids per query. For example, 2500
			// institutions give three queries: indexes 0–998, 999–1997 and 1998–2499.
			for (int index = 0; index < ouList.Count; index += 999)
			{
				var filterOuList = new List<Ou>(999);
				for (int lockIndex = index; lockIndex < ouList.Count && lockIndex < (index + 999); lockIndex++)
				{
					filterOuList.Add(ouList[lockIndex]);
				}

				// The chunk's ids are formatted directly into the in-clause, while the other
				// values are bound as parameters. distinct keeps each StudentInOu once even when
				// several class rows match.
				var query = String.Format(@"select distinct sio 
                                from StudentInOu sio, LeaveOuOrder lo, StudentInClass sic
                                where                                                       
                                lo.ReasonToPlace.LeavingReasonType = :reason and
                                lo.ReasonToPlace.LeavingPlaceType  = :place and        
                                lo.OrderInfo.OrderDate between :beginDate and :endDate and
                                sio.Student = sic.Student and                                
                                sic.ClassType = :paralell and  
                                sic.Period.EndDate between :beginDate and :endDate and
                                sio.OrderOut = lo and 
                                sic.OrderOut = lo and
                                sio.Ou.Id in ({0})", StuderObject.IListToIds(filterOuList));

				IList<StudentInOu> result2 = session.CreateQuery(query)
					.SetParameter("reason", Reason)
					.SetParameter("place", Place)
					.SetParameter("paralell", paralell)
					.SetParameter("beginDate", beginDate)
					.SetParameter("endDate", endDate)
					.List<StudentInOu>();

				// Applies only when the chunk contains institutions for which IsBeginnerSchool
				// returns true.
				var beginnerOuList = from ou in filterOuList
									 where ou.IsBeginnerSchool()
									 select ou;
				if (beginnerOuList.Any())
				{
					// Collects students named on MoveToNextClassOrder records of those
					// institutions in the period whose new class type is EndedTopParallel. These
					// students are removed from the leavers.
					IList<long> leftStudentIds =
						session.CreateQuery(@"select sto.Student.Id from StudentToOrder sto, MoveToNextClassOrder mn
                        where
                        sto.Order.Id = mn.Id and
                        sto.Order.OrderInfo.OrderDate between :bDate and :eDate and                                
                        sto.Order.OrderInfo.Ou.Id in(:ouId) and
                        mn.NewClassType = :classType")
							.SetParameter("classType", ClassType.EndedTopParallel)
							.SetParameter("bDate", beginDate)
							.SetParameter("eDate", endDate)
							.SetParameterList("ouId", beginnerOuList.Select(so => so.Id).ToList())
							.List<long>();
					//исключаем учащихся получивших законченное среднее (полное) общее образование именно с этого ОУ, остальных они интересуют как выбывшие
					result2 = result2.Where(sio => !leftStudentIds.Contains(sio.Student.Id)).ToList();
				}

				// Adds only the rows that pass the class-kind filter, carrying the running total
				// across chunks.
				result = IncrementByEdFormTypeAndCorType(result2, eduFormTypes, result);
			}
			// The long total is narrowed to int on return.
			return (int)result;
		}

		/// <summary>
		/// Same as the per-reason leaver count, but for a grade range and any leave reason or
		/// place. The same beginner-school exclusion is applied.
		/// </summary>
		protected virtual long GetStudentOutCount(int minParalell, int maxParalell, DateTime beginDate, DateTime endDate, IList<Ou> ouList)
		{
			long result = 0;
			var eduFormTypes = GetEdFormTypes();
			for (int index = 0; index < ouList.Count; index += 999)
			{
				var filterOuList = new List<Ou>(999);

				for (int lockIndex = index; lockIndex < ouList.Count && lockIndex < (index + 999); lockIndex++)
				{
					filterOuList.Add(ouList[lockIndex]);
				}

				// The grade range is inclusive at both ends (min to max). Table 3 always passes a
				// single grade here.
				var query = String.Format(@"select distinct sio 
                                from StudentInOu sio, LeaveOuOrder lo, StudentInClass sic
                                where                                                                                           
                                lo.OrderInfo.OrderDate between :beginDate and :endDate and
                                sio.Student = sic.Student and                                
                                sic.ClassType >= :min and
                                sic.ClassType <= :max and  
                                sic.Period.EndDate between :beginDate and :endDate and
                                sio.OrderOut = lo and 
                                sic.OrderOut = lo and    
                                sio.Ou.Id in ({0})", StuderObject.IListToIds(filterOuList));

				var tmp = session.CreateQuery(query)
					.SetParameter("min", minParalell)
					.SetParameter("max", maxParalell)
					.SetParameter("beginDate", beginDate)
					.SetParameter("endDate", endDate)
					.List<StudentInOu>();

				var beginnerOuList = from ou in filterOuList
									 where ou.IsBeginnerSchool()
									 select ou;
				if (beginnerOuList.Any())
				{
					IList<long> leftStudentIds =
						session.CreateQuery(@"select sto.Student.Id from StudentToOrder sto, MoveToNextClassOrder mn
                        where
                        sto.Order.Id = mn.Id and
                        sto.Order.OrderInfo.OrderDate between :bDate and :eDate and                                
                        sto.Order.OrderInfo.Ou.Id in(:ouId) and
                        mn.NewClassType = :classType")
							.SetParameter("classType", ClassType.EndedTopParallel)
							.SetParameter("bDate", beginDate)
							.SetParameter("eDate", endDate)
							.SetParameterList("ouId", beginnerOuList.Select(so => so.Id).ToList())
							.List<long>();
					//исключаем учащихся получивших законченное среднее (полное) общее образование именно с этого ОУ, остальных они интересуют как выбывшие
					tmp = tmp.Where(sio => !leftStudentIds.Contains(sio.Student.Id)).ToList();
				}

				result = IncrementByEdFormTypeAndCorType(tmp, eduFormTypes, result);
			}

			// The result is cast to int before being returned as long.
			return (int)result;
		}

		/// <summary>
		/// Прибывших в параллели по месту прибытия
		/// </summary>
		protected virtual int GetStudentInCountByReasonPlaceParallel(WhereFromType where, int paralell, DateTime beginDate, DateTime endDate, IList<Ou> ouList)
		{
			// Counts arrivals in one grade from one source. Institution and class memberships must
			// both be opened by the same EnterOldOrder dated in the period, with the class period
			// beginning within it. No beginner-school exclusion applies to arrivals.
			long result = 0;
			var eduFormTypes = GetEdFormTypes();
			for (int index = 0; index < ouList.Count; index += 999)
			{
				// The chunk is built in an ArrayList, but it holds the same 999-institution slice
				// as in the leaver methods.
				var arr_tlf = new ArrayList(999);

				for (int index2 = index; index2 < ouList.Count && index2 < (index + 999); index2++)
				{
					arr_tlf.Add(ouList[index2]);
				}

				string query = string.Format(@"select distinct sio 
			    	    from StudentInOu sio, EnterOldOrder eo, StudentInClass sic
                        where 
                        eo.WhereFrom = :where and 
                        eo.OrderInfo.OrderDate between :beginDate and :endDate and                                             
                        sio.Student = sic.Student and
                        sic.ClassType = :paralell and                    
                        sic.Period.BeginDate between :beginDate and :endDate and
                        sio.OrderIn = eo and
                        sic.OrderIn = eo and                                                                 
                        sio.Ou.Id in ({0})", StuderObject.IListToIds(arr_tlf));

				var tmp = session.CreateQuery(query)
					.SetParameter("where", where)
					.SetParameter("paralell", paralell)
					.SetParameter("beginDate", beginDate)
					.SetParameter("endDate", endDate)
					.List<StudentInOu>();

				result = IncrementByEdFormTypeAndCorType(tmp, eduFormTypes, result);
			}

			return (int)result;
		}

		/// <summary>
		/// Прибывших в параллели, без причины и места прибытия
		/// </summary>
		protected virtual int GetStudentInCount(int minparalell, int maxparalell, DateTime beginDate, DateTime endDate, IList<Ou> ouList)
		{
			// Counts arrivals over an inclusive grade range regardless of source, matched through
			// EnterOldOrder the same way as the per-source count.
			long result = 0;
			var eduFormTypes = GetEdFormTypes();
			for (int index = 0; index < ouList.Count; index += 999)
			{
				var arr_tlf = new ArrayList(999);

				for (int index2 = index; index2 < ouList.Count && index2 < (index + 999); index2++)
				{
					arr_tlf.Add(ouList[index2]);
				}

				string query = string.Format(@"select distinct sio 
			    	from StudentInOu sio, EnterOldOrder eo, StudentInClass sic
                    where                         
                    eo.OrderInfo.OrderDate between :beginDate and :endDate and                                                                         
                    sio.Student = sic.Student and                        
                    sic.ClassType >= :min and
                    sic.ClassType <= :max and  
                    sic.Period.BeginDate between :beginDate and :endDate and
                    sio.OrderIn = eo and
                    sic.OrderIn = eo and                                                     
                    sio.Ou.Id in ({0})", StuderObject.IListToIds(arr_tlf));
				// The min and max parameters are bound by name, so the order of these calls does
				// not matter.
				var tmp = session.CreateQuery(query)
						.SetParameter("max", maxparalell)
						.SetParameter("min", minparalell)
						.SetParameter("beginDate", beginDate)
						.SetParameter("endDate", endDate)
						.List<StudentInOu>();

				result = IncrementByEdFormTypeAndCorType(tmp, eduFormTypes, result);
			}

			return (int)result;
		}

		/// <summary>
		/// число обучающихся по спискам на дату
		/// </summary>
		protected virtual long GetStudentCountByClass(int minparalell, int maxparalell, DateTime currentDate, IList<Ou> ouList)
		{
			// Counts students on roll at a single moment. Both the institution membership period
			// and the class period must contain currentDate, and the grade must be within the
			// inclusive range.
			long result = 0;
			var eduFormTypes = GetEdFormTypes();
			for (int index = 0; index < ouList.Count; index += 999)
			{
				var arr_tlf = new ArrayList(999);

				for (int index2 = index; index2 < ouList.Count && index2 < (index + 999); index2++)
				{
					arr_tlf.Add(ouList[index2]);
				}

				// This query has no distinct, so one StudentInOu matched by several class rows
				// covering the same moment would be counted more than once.
				string query = string.Format(@"select sio
                        from StudentInOu sio, StudentInClass sic
                        where :currentDate between sio.Period.BeginDate and sio.Period.EndDate
                        and sio.Student = sic.Student
                        and :currentDate between sic.Period.BeginDate and sic.Period.EndDate
                        and sic.ClassType >= :minparalell
                        and sic.ClassType <= :maxparalell                                 
                        and sio.Ou.Id in ({0})", StuderObject.IListToIds(arr_tlf));

				var tmp = session.CreateQuery(query)
						.SetParameter("maxparalell", maxparalell)
						.SetParameter("minparalell", minparalell)
						.SetParameter("currentDate", currentDate)
						.List<StudentInOu>();

				result = IncrementByEdFormTypeAndCorType(tmp, eduFormTypes, result);
			}
			// Unlike the other counters, this one returns the long total without narrowing it.
			return result;
		}

		/// <summary>
		/// исключенных из учреждения
		/// </summary>
		protected virtual int GetStudentExcludeCount(int minparalell, int maxparalell, DateTime beginDate, DateTime endDate, IList<Ou> ouList)
		{
			// Counts students whose institution and class memberships were both closed by the same
			// ExcludeFromOuOrder dated in the period, with the class period ending within it, over
			// an inclusive grade range.
			long result = 0;
			var eduFormTypes = GetEdFormTypes();
			for (int index = 0; index < ouList.Count; index += 999)
			{
				var arr_tlf = new ArrayList(999);

				for (int index2 = index; index2 < ouList.Count && index2 < (index + 999); index2++)
				{
					arr_tlf.Add(ouList[index2]);
				}

				// No distinct is used here either, so duplicate join rows would each be counted.
				string query = string.Format(@"select sio 
		    	from ExcludeFromOuOrder eo , StudentInOu sio, StudentInClass sic
                where 
                eo.OrderInfo.OrderDate between :beginDate and :endDate and       
                sic.Period.EndDate between :beginDate and :endDate and                                      
                sio.OrderOut = eo and                        
                sic.OrderOut = eo and    
                sic.ClassType >=:minparalell and sic.ClassType <=:maxparalell and
                sic.Student = sio.Student and
                sio.Ou.Id in ({0})", StuderObject.IListToIds(arr_tlf));

				var tmp = session.CreateQuery(query)
					.SetParameter("maxparalell", maxparalell)
					.SetParameter("minparalell", minparalell)
					.SetParameter("beginDate", beginDate)
					.SetParameter("endDate", endDate)
					.List<StudentInOu>();

				result = IncrementByEdFormTypeAndCorType(tmp, eduFormTypes, result);
			}

			return (int)result;
		}

		/// <summary>
		/// Прибавляет к результату учащихся из списка с учетом выбранных форм обучения и коррекционных классов.
		/// </summary>
		/// <param name="eduFormTypes">Список типов обучения</param>
		private long IncrementByEdFormTypeAndCorType(IList<StudentInOu> sioList, IList<EducationFormType> eduFormTypes, long result)
		{
			// A null list leaves the running total unchanged. Otherwise, each row adds at most one
			// to result.
			if (sioList != null)
			{
				foreach (var sio in sioList)
				{
					// When the student has a last class, that class decides. A class with no
					// correction type counts if its education form is among the selected ones. A
					// correction class counts only when correction classes were requested.
					if (sio.LastClass != null)
					{
						if (eduFormTypes.Contains(sio.LastClass.EducationFormType) &&
						    sio.LastClass.CorrectionType == null)
						{
							result++;
						}
						else if (needCorClass && sio.LastClass.CorrectionType != null)
						{
							result++;
						}
					}
					// This block and the one above cannot both run for the same row, because
					// LastClass is not changed between the two checks.
					if (sio.LastClass == null)
					{
						// Without a last class, the institution's own flags decide. An evening,
						// non-correction school counts when evening classes are requested. A
						// non-evening school counts when day classes are requested.
						if ((!sio.Ou.IsCorrectionSchool && sio.Ou.IsEveningSchool && needEvnCLass) ||
							(!sio.Ou.IsEveningSchool && needDayClass))
						{
							result++;
						}
						else if (needCorClass && sio.Ou.IsCorrectionSchool)
						{
							result++;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Возвращает типы обучения, которые надо учесть в результатах в зависимости от настроек отчета.
		/// </summary>
		private IList<EducationFormType> GetEdFormTypes()
		{
			// Turns the flags into the education forms that count. Day adds Day, and evening adds
			// three evening forms. With both flags off the list is empty, so only the correction
			// branches can add to a count.
			var eduFormTypes = new List<EducationFormType>();
			if (needDayClass)
			{
				eduFormTypes.Add(EducationFormType.Day);
			}
			if (needEvnCLass)
			{
				eduFormTypes.Add(EducationFormType.Evn);
				eduFormTypes.Add(EducationFormType.EvnOnTeacherConsulting);
				eduFormTypes.Add(EducationFormType.EvnPersonal);
			}
			return eduFormTypes;
		}
	}
}
