/*
 * Builds the 2009 D4 report on school buildings and equipment as two tables with the same rows,
 * one for city institutions and one for rural ones. CollectInfo filters the institutions, calls
 * GenerateTableLines once per table and, off the central server, reads one municipal-level value
 * into Line70. CalculateValue produces each row: it walks the institutions and sums a
 * per-institution value into the column picked by the institution's class. The Calc helpers differ
 * only in the per-institution function they pass, and most of them build on GetPropertyAsDouble.
 * Rows are numbered through the shared lineNumber field, so their order in GenerateTableLines
 * fixes their numbers, and overlapping calls on one instance would mix up the numbering.
 */
namespace DB.Reports2009.D4
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Contracts.DTO.Dictionaries;
	using Contracts.DTO.Reports;
	using Contracts.DTO.Reports2009.D4;
	using Contracts.Services;

	using DB.Dao.Interfaces;
	using DB.Objects;

	/// <summary>
	/// Report generator that turns passport properties of educational institutions into the D4
	/// tables; the base generator calls DoGenerate with the institutions to include.
	/// </summary>
	public class D4Report2009Generator : Report2009Generator
	{
		/// <summary>
		/// Set from outside only, through the write-only setter; it must be assigned before
		/// generation, because every property lookup in GetPropertyAsDouble goes through it.
		/// </summary>
		public IOuPropertyDao OuPropertyDao { private get; set; }
		/// <summary>
		/// Used only on non-central servers, to read the municipal value copied into Line70.
		/// </summary>
		public IMuoPropertyDao MuoPropertyDao { private get; set; }

		protected override DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year, DateTime date)
		{
			// The returned DtoD4ReportData is the concrete report; the date is passed on to the
			// rows that count students.
			return CollectInfo(notVerifiedOuList, year, date);
		}

		/// <summary>
		/// Running row counter shared by GenerateTableLines, which resets it, and CalculateValue,
		/// which increments it, so each row gets the next number in the order it is built.
		/// </summary>
		private int lineNumber;

		private DtoD4ReportData CollectInfo(IList<Ou> notVerifiedOuList, StudyYear year, DateTime date)
		{
			// Keeps only institutions whose passport is filled and whose class is not
			// KindergartenSubUnit; ou.Passport is read here and again in CalculateValue, so this
			// filter comes before anything that reads the class.
			var ouList = notVerifiedOuList
				.Where(ou => ou.IsPassportFilled() && (ou.Passport.OuClass != OuClass.KindergartenSubUnit))
				.ToList();

			var result = new DtoD4ReportData { StudyYear = year.ToString() };
			// With nothing left after filtering, the report carries only StudyYear; Tables stays
			// unset and Line70 is not read.
			if (ouList.Count == 0)
				return result;

			// The city and rural tables split the filtered list on IsCitySchool, so each
			// institution lands in exactly one table. Both calls reset lineNumber, so each table
			// is numbered from 01.
			result.Tables = new List<DtoD4Table>
					{ // таблица 1
						new DtoD4Table
						{
							Title = "Раздел 1. Сведения о материальной базе и техническом состоянии зданий учреждений,\r\nреализующих программы общего образования, расположенных в городских поселениях",
							Lines = GenerateTableLines(ouList.Where(t => t.IsCitySchool), date, year.Id)
						},
						new DtoD4Table // таблица 2
						{
							Title = "Раздел 2. Сведения о материальной базе и техническом состоянии зданий учреждений,\r\nреализующих программы общего образования, расположенных в сельской местности",
							Lines = GenerateTableLines(ouList.Where(t => !t.IsCitySchool), date, year.Id)
						}
					};
			// The municipal value is skipped on the central server, and Line70 then keeps its
			// default.
			if (ContextService.ServerType != ApplicationServerType.Central)
			{
				// The municipal passport is located through the parent of the first institution's
				// application server, so this assumes all filtered institutions share that parent.
				var muoPassport = MuoPassportDao.GetByAppServerId(ouList[0].ApplicationServer.Parent.Id);
				if (muoPassport != null)
				{
					var muoProperty = MuoPropertyDao.Get(muoPassport.Id, MuoPropertyType.MuoLineStringValue68, year.Id);
					// A missing property gives 0; otherwise Data is converted with Convert.ToInt32
					// and written to Line70.
					result.Line70 = muoProperty != null ? Convert.ToInt32(muoProperty.Data) : 0;
				}
			}

			return result;
		}

		/// <summary>
		/// Builds every row of one table in a fixed order. ouList is a deferred Where sequence from
		/// CollectInfo, so each row re-runs the filter as it enumerates it. The trailing comments
		/// 49, 53 and 58 name the row numbers that other row titles point to, so inserting or
		/// removing a row ahead of them shifts those numbers.
		/// </summary>
		public List<DtoD4Line> GenerateTableLines(IEnumerable<Ou> ouList, DateTime date, long studyYearId)
		{
			// The reset makes the first CalculateValue call produce "01"; without it the second
			// table would carry on from the first table's last number.
			lineNumber = 0;
			var result = new List<DtoD4Line>
							{
								CalcD4Line1("Число учреждений (ед)", ouList),
								CalcSimpleD4Line("Число зданий и сооружений\n(ед)", OuPropertyType.Long4200_200, ouList, studyYearId),
								CalcSimpleD4Line("Общая площадь всех\nпомещений (м2)", OuPropertyType.PropertyFootage, ouList, studyYearId),
							    CalcSimpleD4Line("Количество классных\nкомнат (включая учебные\nкабинеты и лаборатории)\n(ед)", OuPropertyType.ClassRoomsNumber, ouList, studyYearId),
							    CalcSimpleD4Line("Их площадь (м2)", OuPropertyType.ClassRoomsSquare, ouList, studyYearId),
							    CalcD4WithoutWorkshops("Число школ, не\nимеющих никаких\nмастерских (ед)", ouList, studyYearId),

							    CalcD4Workshops("Количество мастерских (ед)", ouList, studyYearId),
							    CalcD4WorkshopsPlace("   в них мест (мест)", ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений,\nимеющих тракторы\n(для учебных целей) (ед)", OuPropertyType.TrailerCount, ouList, studyYearId),
							    CalcSimpleD4Line("   в них тракторов (ед)", OuPropertyType.TrailerCount, ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений (ед),\nимеющих:\n   физкультурный зал", OuPropertyType.CanGym, ouList, studyYearId),
							    CalcHasPropertyD4Line("   плавательный бассейн", OuPropertyType.SwimmingPoolApp, ouList, studyYearId),
							    CalcHasPropertyD4Line("   актовый или лекционный\n   зал", new List<OuPropertyType> { OuPropertyType.CanConcertHall, OuPropertyType.CanLectureHall }, ouList, studyYearId),
							    CalcHasPropertyD4Line("   музей", OuPropertyType.CanMuseum, ouList, studyYearId),
							    CalcHasPropertyD4Line("   учебно-опытный участок", OuPropertyType.IsDemonstrationPitch, ouList, studyYearId),
							    CalcSimpleD4Line("      площадь участка (га)", OuPropertyType.DemonstrationPitchSquare, ouList, studyYearId),
							    CalcHasPropertyD4Line("   подсобное сельское\n   хозяйство (ед)", OuPropertyType.SmallAgriculture, ouList, studyYearId),
							    CalcSimpleD4Line("      площадь хозяйства (га)", OuPropertyType.SmallAgricultureSquare, ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений,\nимеющих столовую или\nбуфет - всего (ед)", new List<OuPropertyType>{OuPropertyType.BarCount, OuPropertyType.RefectoryCount}, ouList, studyYearId),
							    CalcHasPropertyD4Line("   в т. ч. учреждений,\n   в которых организовано\n   питание в\n   приспособленных\n   помещениях", OuPropertyType.AdaptedEating, ouList, studyYearId),
							    CalcSimpleD4Line("Количество посадочных\nмест в столовых, буфетах -\nвсего (мест)", OuPropertyType.SeatsInCanteen, ouList, studyYearId),
							    CalcSimpleD4Line("   в т. ч. посадочных мест в\n   приспособленных\n   помещениях", OuPropertyType.AdaptedEating, ouList, studyYearId),
							    CalcSimpleD4Line("Численность обучающихся,\nпользующихся горячим\nпитанием (чел)", OuPropertyType.FeedingStudentsCount, ouList, studyYearId),
							    CalcSimpleD4Line("Численность обучающихся,\nимеющих льготное\nобеспечение горячим\nпитанием (чел)", OuPropertyType.PreferentialFedStudentsCount, ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений,\nимеющих библиотеки (книжный фонд)(ед)", OuPropertyType.LibraryBooksCount, ouList, studyYearId),
							    CalcSimpleD4Line("   в них количество книг\n   (включая школьные\n   учебники), брошюр,\n   журналов (тыс ед)", OuPropertyType.LibraryBooksCount, 1000, ouList, studyYearId),
							    CalcSimpleD4Line("      в т. ч. школьных\n      учебников (тыс ед)", OuPropertyType.LibrarySchoolBooksCount, 1000, ouList, studyYearId),

							    CalcHasPropertyD4Line("Число учреждений (ед):\n   здания которых требуют\n   капитального ремонта", OuPropertyType.RepairIsNeeded, ouList, studyYearId),
							    CalcSimpleD4Line("   в них зданий", OuPropertyType.Long4202_202, ouList, studyYearId),
								CalcStudyingInLine(OuPropertyType.RepairIsNeeded, date, ouList, studyYearId),

							    CalcHasPropertyD4Line("   находящихся в аварийном\n   состоянии", OuPropertyType.HasAvariaHousing, ouList, studyYearId),
							    CalcSimpleD4Line("      в них зданий", OuPropertyType.Long4203_203, ouList, studyYearId),
								CalcStudyingInLine(OuPropertyType.HasAvariaHousing, date, ouList, studyYearId),

							    CalcHasPropertyD4Line("   имеющих все виды\n   благоустройства", OuPropertyType.HasAllCountryImprovements, ouList, studyYearId),
								CalcStudyingInLine(OuPropertyType.HasAllCountryImprovements, date, ouList, studyYearId),

							    CalcHasPropertyD4Line("Число учреждений,\nимеющих (ед):\n   водопровод", OuPropertyType.WaterSub, ouList, studyYearId),
							    CalcHasPropertyD4Line("   центральное отопление", OuPropertyType.CentralHeating, ouList, studyYearId),
							    CalcHasPropertyD4Line("   канализацию", OuPropertyType.SewerageSub, ouList, studyYearId),

							    CalcHasPropertyD4Line("Число учреждений,\nимеющих автомобили\n(для учебных целей) (ед)", OuPropertyType.AutoMobileCountLong, ouList, studyYearId),
							    CalcSimpleD4Line("   в них автомобилей (ед)", OuPropertyType.AutoMobileCountLong, ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений,\nимеющих автотранспорт-\nные средства,\nпредназначенные для\nперевозки учащихся (ед)", OuPropertyType.AutoTransportCount, ouList, studyYearId),
							    CalcSimpleD4Line("Количество\nавтотранспортных средств,\nпредназначенных для\nперевозки учащихся (ед)", OuPropertyType.AutoTransportCount, ouList, studyYearId),
							    CalcSimpleD4Line("   в них пассажирских мест (мест)", OuPropertyType.AutoTransportPlacesCount, ouList, studyYearId),
							    
							    CalcHasPropertyD4Line("Число учреждений,\nимеющих автотранспортные\nсредства, предназначенные\nдля хозяйственных нужд\n(ед)", OuPropertyType.AutoHousingCount, ouList, studyYearId),
							    CalcSimpleD4Line("Количество\nавтотранспортных средств,\nпредназначенных для\nхозяйственных нужд (ед)", OuPropertyType.AutoHousingCount, ouList, studyYearId),

							    CalcHasPropertyD4Line("Число учреждений,\nимеющих кабинеты основ\nинформатики и вычисли-\nтельной техники (ед)", OuPropertyType.CanOiVT, ouList, studyYearId),
							    CalcSimpleD4Line("Количество кабинетов основ\nинформатики и\nвычислительной техники\n(ед)", OuPropertyType.CanOiVT, ouList, studyYearId),
							    CalcSimpleD4Line("   в них рабочих мест с ЭВМ\n   (мест)", OuPropertyType.CanOiVTWorkCount, ouList, studyYearId),
							    CalcSimpleD4Line("Количество персональных\nЭВМ (ед)", OuPropertyType.PcCount, ouList, studyYearId), // 49
							    CalcSimpleD4Line("   из них (из стр. 49):\n      приобретенных за\n      последний год", OuPropertyType.ComputersPurchasedLastYear, ouList, studyYearId),
							    CalcSimpleD4Line("      используются в учебных\n      целях", OuPropertyType.TrainingComputersCount, ouList, studyYearId),
							    CalcSimpleD4Line("Количество персональных\nЭВМ в составе локальных\nвычислительных сетей (из\nстр.49) (ед)", OuPropertyType.ComputersLocalNetworkCount, ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений,\nподключенных к сети\nИнтернет (ед)", OuPropertyType.InternetAccess, ouList, studyYearId), // 53
							    CalcHasPropertyD4Line("   в том числе (из стр. 53)\n   имеют тип подключения:\n      модем", OuPropertyType.ModemInternetAccess, ouList, studyYearId),
							    CalcHasPropertyD4Line("      выделенная линия", OuPropertyType.DedicatedLineInternetAccess, ouList, studyYearId),
							    CalcHasPropertyD4Line("      спутниковое", OuPropertyType.SatelliteInternetAccess, ouList, studyYearId),
							    CalcHasPropertyD4Line("   в том числе (из стр. 53)\n   имеют скорость\n   подключения 128\n   кбит/сек и более", OuPropertyType.InternetMaxSpeed, ouList, studyYearId),
							    CalcSimpleD4Line("Количество персональных\nЭВМ, подключенных к сети\nИнтернет (ед)(из стр. 49)", OuPropertyType.InternetAccess, ouList, studyYearId), // 58

							    CalcHasPropertyD4Line("Количество учреждений,\nимеющих адреса\nэлектронной почты (ед)", OuPropertyType.HasEmail, ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений,\nимеющих собственный сайт\nв сети интернет (ед)", OuPropertyType.Site, ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений,\nимеющих электронную\nбиблиотеку (ед)", OuPropertyType.HasElectronicLibrary, ouList, studyYearId),

							    CalcHasPropertyD4Line("Число учреждений,\nимеющих пожарную\nсигнализацию (ед)", OuPropertyType.HasFireAlarm, ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений,\nимеющих дымовые\nизвещатели (ед)", OuPropertyType.HasSmokeDetectors, ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений,\nимеющих пожарные краны и\nрукава (ед)", OuPropertyType.HasFireNozzle, ouList, studyYearId),
							    CalcSimpleD4Line("Количество огнетушителей\n(ед)", OuPropertyType.FireExtinguisherCount, ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений,\nимеющих охрану (ед)", OuPropertyType.HasSecurity, ouList, studyYearId),
							    CalcSimpleD4Line("Количество сотрудников\nохраны (чел)", OuPropertyType.HasSecurity, ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений,\nимеющих системы\nвидеонаблюдения (ед)", OuPropertyType.HasVideoInspection, ouList, studyYearId),
							    CalcHasPropertyD4Line("Число учреждений,\nимеющих «тревожную\nкнопку» (ед)", OuPropertyType.TerroristAlert, ouList, studyYearId)
							};

			return result;
		}

		/// <summary>
		/// Student-count row that follows a "has property" row: institutions whose property is
		/// nonzero contribute their student count on the given date, and all others contribute 0.
		/// </summary>
		private DtoD4Line CalcStudyingInLine(OuPropertyType ouPropertyType, DateTime date, IEnumerable<Ou> ouList, long studyYearId)
		{
			return CalculateValue("      в них обучающихся (чел)", ouList, ou => ((GetPropertyAsDouble(ou.Id, ouPropertyType, studyYearId) != 0) ? OuDao.GetCountOfStudentsInOu(ou.Id, date) : 0));
		}

		/// <summary>
		/// Counts institutions with no workshop of any of the five kinds. The five values are
		/// summed and truncated to int, and a result of 0 gives 1. For example, values 0, 0, 0, 0,
		/// 0 give 1, while a single 2 gives 0.
		/// </summary>
		private DtoD4Line CalcD4WithoutWorkshops(string lineName, IEnumerable<Ou> ouList, long studyYearId)
		{
			return CalculateValue(lineName,
					ouList,
					ou => ((int)(GetPropertyAsDouble(ou.Id, OuPropertyType.CanTechVisualDiffy, studyYearId)
						+ GetPropertyAsDouble(ou.Id, OuPropertyType.Workshop1Type, studyYearId)
						+ GetPropertyAsDouble(ou.Id, OuPropertyType.Workshop2Type, studyYearId)
						+ GetPropertyAsDouble(ou.Id, OuPropertyType.Workshop3Type, studyYearId)
						+ GetPropertyAsDouble(ou.Id, OuPropertyType.WorkshopAgriculture, studyYearId))) == 0 ? 1 : 0);
		}

		/// <summary>
		/// Sums the five workshop values for each institution; a "да" value counts as 1 through
		/// GetPropertyAsDouble. The per-institution sum is truncated to int before it is added.
		/// </summary>
		private DtoD4Line CalcD4Workshops(string lineName, IEnumerable<Ou> ouList, long studyYearId)
		{
			return CalculateValue(lineName,
					ouList,
					ou => (int)(GetPropertyAsDouble(ou.Id, OuPropertyType.CanTechVisualDiffy, studyYearId)
						+ GetPropertyAsDouble(ou.Id, OuPropertyType.Workshop1Type, studyYearId)
						+ GetPropertyAsDouble(ou.Id, OuPropertyType.Workshop2Type, studyYearId)
						+ GetPropertyAsDouble(ou.Id, OuPropertyType.Workshop3Type, studyYearId)
						+ GetPropertyAsDouble(ou.Id, OuPropertyType.WorkshopAgriculture, studyYearId)));
		}

		/// <summary>
		/// Like CalcD4Workshops, but it sums the place counts of the same five workshop kinds.
		/// </summary>
		private DtoD4Line CalcD4WorkshopsPlace(string lineName, IEnumerable<Ou> ouList, long studyYearId)
		{
			return CalculateValue(lineName,
					ouList,
					ou => (int)(GetPropertyAsDouble(ou.Id, OuPropertyType.CanTechVisualDiffyPlaces, studyYearId)
						+ GetPropertyAsDouble(ou.Id, OuPropertyType.WorkshopWorkPlaces1, studyYearId)
						+ GetPropertyAsDouble(ou.Id, OuPropertyType.WorkshopWorkPlaces2, studyYearId)
						+ GetPropertyAsDouble(ou.Id, OuPropertyType.WorkshopWorkPlaces3, studyYearId)
						+ GetPropertyAsDouble(ou.Id, OuPropertyType.WorkshopAgriculturePlaces, studyYearId)));
		}

		/// <summary>
		/// Single-property form of the "number of institutions that have" row; it wraps the type in
		/// a one-element list.
		/// </summary>
		private DtoD4Line CalcHasPropertyD4Line(string lineName, OuPropertyType ouPropertyType, IEnumerable<Ou> ouList, long studyYearId)
		{
			return CalcHasPropertyD4Line(lineName, new List<OuPropertyType> { ouPropertyType }, ouList, studyYearId);
		}

		private DtoD4Line CalcHasPropertyD4Line(string lineName, IList<OuPropertyType> ouPropertyTypes, IEnumerable<Ou> ouList, long studyYearId)
		{
			// Each institution adds 1 if at least one listed property is nonzero, and 0 otherwise.
			// For example, an institution with both a bar and a refectory still adds 1, not 2.
			return CalculateValue(lineName, ouList, ou => (ouPropertyTypes.Select(t => GetPropertyAsDouble(ou.Id, t, studyYearId) != 0).Any(t => t) ? 1 : 0));
		}

		/// <summary>
		/// Plain sum of one property with a factor of 1.
		/// </summary>
		private DtoD4Line CalcSimpleD4Line(string lineName, OuPropertyType ouPropertyType, IEnumerable<Ou> ouList, long studyYearId)
		{
			return CalcSimpleD4Line(lineName, ouPropertyType, 1, ouList, studyYearId);
		}

		private DtoD4Line CalcSimpleD4Line(string lineName, OuPropertyType ouPropertyType, int factor, IEnumerable<Ou> ouList, long studyYearId)
		{
			// Divides as double, so a factor of 1000 turns 2500 books into 2.5 in the thousands
			// column.
			return CalculateValue(lineName, ouList, ou => GetPropertyAsDouble(ou.Id, ouPropertyType, studyYearId) / factor);
		}

		/// <summary>
		/// Institution count row: each institution contributes 1 to its class column.
		/// </summary>
		private DtoD4Line CalcD4Line1(string lineName, IEnumerable<Ou> ouList)
		{
			return CalculateValue(lineName, ouList, ou => 1);
		}

		/// <summary>
		/// Produces one row. It takes the next number, starts every listed column at 0, and then
		/// for each institution adds calcValue(ou) to the column of its class. calcValue runs again
		/// for the sanatorium column, and each call repeats its own property lookups.
		/// </summary>
		public DtoD4Line CalculateValue(string lineName, IEnumerable<Ou> ouList, Func<Ou, double> calcValue)
		{
			// Increments before use, so the first row is 1. PadLeft(2, '0') turns 7 into "07",
			// leaves 49 as "49" and would leave 100 as "100".
			lineNumber++;
			var result = new DtoD4Line
								{
									LineNumber = lineNumber.ToString().PadLeft(2, '0'),
									Name = lineName,
									KinderSchool = 0,
									CommonSchool = 0,
									InternatSchool = 0,
									CadetSchool = 0,
									InternatSummerSchool = 0,
									CorrectionSchool = 0,
									DeviationSchool = 0,
									SanatrnoLongDesieseSchool = 0,
									SocialHelpSchool = 0,
									EveningSchool = 0
								};
			foreach (var ou in ouList)
			{
				// A class missing from these cases adds nothing to any class column. Two
				// correction classes add to the same CorrectionSchool column.
				switch (ou.Passport.OuClass)
				{
					case OuClass.Kindergarten:
						result.KinderSchool += calcValue(ou);
						break;
					case OuClass.CommonSchool:
						result.CommonSchool += calcValue(ou);
						break;
					case OuClass.BoardingSchool:
						result.InternatSchool += calcValue(ou);
						break;
					case OuClass.CadetSchool:
						result.CadetSchool += calcValue(ou);
						break;
					case OuClass.CoeducationalBoardingSchool:
						result.InternatSummerSchool += calcValue(ou);
						break;
					case OuClass.SchoolForChildrenWithDiseasesOfSpeechSystem:
						result.CorrectionSchool += calcValue(ou);
						break;
					case OuClass.CorrectionEducationalSchool:
						result.CorrectionSchool += calcValue(ou);
						break;
					case OuClass.CorrectionBoardingSchool:
						result.DeviationSchool += calcValue(ou);
						break;
					case OuClass.Lyceum:
						result.OrphanSchool += calcValue(ou);
						break;
					case OuClass.Gymnasium:
						result.SocialHelpSchool += calcValue(ou);
						break;
					case OuClass.KindergartenSubUnit:
						result.EveningSchool += calcValue(ou);
						break;
				}

				// Independent of the switch, so an institution flagged as a long-term illness
				// sanatorium is counted both in its class column and here.
				if (ou.IsSatanoryLongTimeDisease)
				{
					result.SanatrnoLongDesieseSchool += calcValue(ou);
				}
			}

			return result;
		}

		/// <summary>
		/// Reads one property of an institution for the study year as a number. It is the common
		/// source for almost every row value.
		/// </summary>
		private double GetPropertyAsDouble(long ouId, OuPropertyType propType, long studyYearId)
		{
			var prop = OuPropertyDao.GetForOuPropertyType(ouId, propType, studyYearId);
			// A missing property or null data gives 0; data that trims to "да" gives 1; any other
			// text goes to GetDataAsDouble. For example, " да " gives 1, and a missing entry gives
			// 0.
			return prop == null || prop.OuData == null ? 0 : prop.OuData.Trim() != "да" ? prop.GetDataAsDouble() : 1;
		}
	}
}
