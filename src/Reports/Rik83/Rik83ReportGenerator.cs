/*
 * Builds a three-table staffing report for a set of schools as of the study year's report date,
 * and merges such reports. DoGenerate calls CollectInfo, which loads the staff positions active on
 * that date through chunked NHibernate queries. CreateWorkerInfo turns the kept positions into
 * Rik83Stat records, running per-worker queries to set experience, age, Razriad, non-Russian
 * teaching and correctional status. Those stats are then filtered into rows by position, teaching
 * profile, school type and subject. Total rows are column sums of earlier rows, so row order is
 * fixed; it must match rowNames and the indexes by which Sum pairs rows. The masters list in table
 * 3 is shared and shrunk by each MasterList call, so the order of those calls decides which row
 * gets a master.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.Rik83;
using DB.Dao.Interfaces;
using NHibernate;
using DB.Objects;
using Contracts.DTO.Reports.School83;
using Contracts.Utils;

namespace DB.Reports.Rik83
{
	public partial class Rik83ReportGenerator : ReportGenerator
	{
		/// <summary>
		/// Injected dependency; only getSummByProp reads it, to total school property values for
		/// the five Rik83Property counters.
		/// </summary>
		public IOuPropertyDao OuPropertyDao { private get; set; }
		/// <summary>
		/// Used only by CreateWorkerInfo to turn a worker's education value into its dictionary
		/// text.
		/// </summary>
		public IDictionaryDao DictionaryDao { private get; set; }
		/// <summary>
		/// Row titles in table order: indexes 0-20 title table 1 and 21-28 title table 3. Titles
		/// 3-8 double as keys in GetDirectedList's switch, so editing their text leaves those rows
		/// empty.
		/// </summary>
		private readonly string[] rowNames = new[] {
				"Учителей 1-3(4) и подготовительных классов",
				"Учителей 5-11(12) класов без учителей указанных в строке (3)",
				"Учителей музыки, ИЗО, черчения, ФК, трудового обучения",
				"Директоров начальных",
				"Директоров основных",
				"Директоров средних",
				"Заместителей директоров начальных",
				"Заместителей директоров основных",
				"Заместителей директоров средних",
				"Всего учителей (сумма строк 1-9 по гр3-14)",
				"    в том числе преподаюших в школах (классах) с нерусским языком обучения",
				"воспитателей не ведущих преподавание в школах",
				"старших вожатых",
				"учителей, директоров и заместителей директоров, воспитателей, старших вожатых в школах для детей с ограниченными возможностями здоровья",
				"в т.ч. в школах-интернатах для детей с ограниченными возможностями здоровья",
				"педагогические работники, имеющие специ-альное дефектологическое образование в школах и классах для детей с отклонениями в развитии",
				"в т.ч. в школах-интернатах для детей с отклонениями в развитии",
				"библиотекарей (заведующих библиотек)",
				"1) В том числе учителей, преподающих только в школах(классах) с нерусским языком обучения",
				"     Из них преподают: \n    только русский язык", 
				"                       \n    только родной (нерусский) язык", 
				"Учителей-логопедов в логопедических пунктах",
				"Психологов",
				"Социальных педагогов",
				"Педагогов дополнительного образования",
				"Мастеров производственного обучения работе на с/х машинах",
				"Мастеров производственного обучения вождению автомобиля",
				"Преподаватели основ безопасности жизнедеятельности",
				"Мастеров производственного обучения работе на пишущих машинках и другой организационной технике",
			};

		protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
		{
			// The collected tables are returned tagged with the Rik83 report type.
			var report = CollectInfo(ouList, year);
			report.ReportType = ReportType.Rik83;
			return report;
		}

		/// <summary>
		/// Собирает информацию для таблиц РИК83.
		/// </summary>
		protected Rik83Data CollectInfo(IList<Ou> ouList, StudyYear year)
		{
			// With no schools no query runs and a bare Rik83Data comes back, with none of the
			// tables filled in here.
			if(ouList.Count == 0) return new Rik83Data();
			// Three independent steps: property totals per school, positions active on the report
			// date, then one Rik83Stat per kept position.
			var property = getSummByProp(ouList, year);
			var workers = GetWorkersListToRik83(ouList, year.GosReportDate);
			var workerStatList = CreateWorkerInfo(workers, year);

			// Stats are split by school type. Correctional ones feed only rows 14-17 through
			// corStatList, and the rest feed rows 1-3, rows 19-21 and table 2. Rows built from
			// workerStatList see both.
			Func<Rik83Stat, bool> isCorrect = s => s.TypeOu == "Коррекционная школа-интернат" || s.TypeOu == "Коррекционная";
			var statList = workerStatList.Where(w => !isCorrect(w)).ToList();

			var corStatList = workerStatList.Where(w => isCorrect(w)).ToList();

			var tableRows = new List<Rik83Row>();

			// teacherBeginClasses is a lazy query; rows 19-21 below evaluate it again, each time
			// over the same non-correctional, non-directing stats.
			var teacherBeginClasses = statList.Where(s => s.TeacherProfile == "Учитель начальных классов" && s.IsDirected == false);
			tableRows.Add(calculateStr(teacherBeginClasses, rowNames[0], false));

			var teacherGeneralClasses = statList.Where(s => s.TeacherProfile == "Учитель старших классов" && s.IsDirected == false);
			tableRows.Add(calculateStr(teacherGeneralClasses, rowNames[1], false));

			// Row 3 takes every other teaching profile, so any profile not in this list, including
			// "Только ОБЖ", lands here; calculateStr with master false then skips the ОБЖ-only
			// ones.
			var notMrtProfiles = new[] { "Учитель начальных классов", "Учитель старших классов", "Не ведет преподавание" };
			var teacherMusicIzoPhizkultTech = statList.Where(s => !notMrtProfiles.Contains(s.TeacherProfile) && s.IsDirected == false);
			tableRows.Add(calculateStr(teacherMusicIzoPhizkultTech, rowNames[2], false));

			// Rows 4-9 pass the full list, but GetDirectedList matches only the three ordinary
			// school types, so correctional staff never appear there.
			tableRows.Add(calculateStr(GetDirectedList(rowNames[3], workerStatList), rowNames[3], false));
			tableRows.Add(calculateStr(GetDirectedList(rowNames[4], workerStatList), rowNames[4], false));
			tableRows.Add(calculateStr(GetDirectedList(rowNames[5], workerStatList), rowNames[5], false));
			tableRows.Add(calculateStr(GetDirectedList(rowNames[6], workerStatList), rowNames[6], false));
			tableRows.Add(calculateStr(GetDirectedList(rowNames[7], workerStatList), rowNames[7], false));
			tableRows.Add(calculateStr(GetDirectedList(rowNames[8], workerStatList), rowNames[8], false));

			//Всего учителей (сумма строк 1-9 по гр3-14)
			tableRows.Add(Rik83ColsSum(tableRows, rowNames[9]));

			//в том числе преподаюших в школах (классах) с нерусским языком обучения
			tableRows.Add(calculateStr(workerStatList.Where(s => s.OnlyNotRussian).ToList(), rowNames[10], false));
			//воспит.неведущ преподавание в школах
			tableRows.Add(calculateStr(ToStr12List(workerStatList), rowNames[11], false));
			//старших вожатых
			tableRows.Add(calculateStr(ToStr13List(workerStatList), rowNames[12], false));
			//для детей с ОВЗ
			tableRows.Add(calculateStr(ToStr14or15List(corStatList, "Коррекционная"), rowNames[13], false));
			//(в т.ч. в школах-интернатах) для детей с ОВЗ
			tableRows.Add(calculateStr(ToStr14or15List(corStatList, "Коррекционная школа-интернат"), rowNames[14], false));
			//с отклонениями в развитии
			tableRows.Add(calculateStr(ToStr16or17List(corStatList, "Коррекционная"), rowNames[15], false));
			//В т.ч. в школах-интернатах с отклонениями в развитии
			tableRows.Add(calculateStr(ToStr16or17List(corStatList, "Коррекционная школа-интернат"), rowNames[16], false));
			//Библиотекарей (заведующих библиотек)
			tableRows.Add(calculateStr(ToStrXXXList(workerStatList, "библио", true), rowNames[17], false));

			//учителей преподающих ТОЛЬКО в школах с нерусским языком
			tableRows.Add(calculateStr19(teacherBeginClasses, rowNames[18]));
			// Rows 20 and 21 compare ProfileSubject by exact, case-sensitive text, unlike
			// IncT2RowBySubject, which lowercases it.
			tableRows.Add(calculateStr20_21(teacherBeginClasses, "Русский язык", rowNames[19]));
			tableRows.Add(calculateStr20_21(teacherBeginClasses, "Язык народов Российской федерации", rowNames[20]));

			//Таблица 2
			var tableRows2 = new List<Rik83Row>();

			// Table 2 counts non-correctional subject teachers by education level; calculateStrT2
			// itself drops primary-class teachers.
			tableRows2.Add(calculateStrT2(statList, "Высшее", Rik83EduType.Higher));
			tableRows2.Add(calculateStrT2(statList, "Незаконченное высшее", Rik83EduType.UncompletedHigher));
			// Both secondary special and secondary common education fall into this one row.
			tableRows2.Add(calculateStrT2(statList, "Среднее специальное", Rik83EduType.SecondaySpecial, Rik83EduType.SecondaryCommon));
			tableRows2.Add(calculateStrT2(statList, "Среднее общее", Rik83EduType.SecondaryGeneral));

			//сумма строк 1-4
			tableRows2.Add(Rik83ColsSum(tableRows2, "Итого"));

			// Summing an empty sequence yields a row titled "**итого" with every column zero.
			tableRows2.Add(Rik83ColsSum(Enumerable.Empty<Rik83Row>(), "**итого"));

			// The vacancy row is counted from Vacancy records, not from worker stats.
			tableRows2.Add(CalculateStrVacancy(ouList, year.GosReportDate));

			//таблица 3
			var tableRows3 = new List<Rik83Row>();

			tableRows3.Add(calculateStr(LogopedList(workerStatList), rowNames[21], false));

			tableRows3.Add(calculateStr(PsyhologList(workerStatList), rowNames[22], false));

			tableRows3.Add(calculateStr(SocPedagogList(workerStatList), rowNames[23], false));

			tableRows3.Add(calculateStr(PedagogAddEducList(workerStatList), rowNames[24], false));

			// Masters are matched case-insensitively by position. This list is shared by the three
			// MasterList calls below, and each call removes what it takes.
			var masters = workerStatList.Where(t => t.Stavka.ToLower() == "мастер производственного обучения").ToList();

			// Order matters: a master whose subjects mention both agriculture and automobiles is
			// counted only in this row, because it is removed before the automobile call. The
			// master flag stops calculateStr from skipping masters and ОБЖ-only teachers.
			tableRows3.Add(calculateStr(MasterList(masters, "сельск"), rowNames[25], true));
			tableRows3.Add(calculateStr(MasterList(masters, "автомоб"), rowNames[26], true));
			tableRows3.Add(calculateStr(OBSHTeacherList(workerStatList), rowNames[27], true));
			tableRows3.Add(calculateStr(MasterList(masters, "оргтех"), rowNames[28], true));
			// WorkerStats keeps every stat, correctional ones included, alongside the tables.
			return new Rik83Data { T1 = tableRows, T2 = tableRows2, T3 = tableRows3, WorkerStats = workerStatList, OtherStats = property };
		}

		/// <summary>
		/// types lists the education levels this row accepts, matched through ToRik83EduType.
		/// </summary>
		private static Rik83Row calculateStrT2(IEnumerable<Rik83Stat> stats, string title, params Rik83EduType[] types)
		{
			var row = new Rik83Row { Title = title };
			var list = stats.Where(s => types.Contains(s.Education.ToRik83EduType()));
			foreach (var worker in list)
			{
				if (worker.TeacherProfile != "Учитель начальных классов")
				{
					IncT2RowBySubject(row, worker);
				}
			}
			// The total spans subject columns 4-22 only; Col23-Col26 (masters and ОБЖ) are not
			// added in, and a worker whose subject matches no case adds nothing to it.
			row.Col3 = row.Col4 + row.Col5 + row.Col6 + row.Col7 + row.Col8 + row.Col9 + row.Col10 + row.Col11 +
				row.Col12 +
					   row.Col13 + row.Col14 + row.Col15 + row.Col16 + row.Col17 + row.Col18 + row.Col19 + row.Col20 +
						 row.Col21 +
							row.Col22;
			return row;
		}

		/// <summary>
		/// Adds one worker to a table 2 row: at most one subject column from ProfileSubject, plus
		/// Col25 for ОБЖ teachers and one of Col23, Col24 or Col26 for masters, so a single worker
		/// can raise several columns.
		/// </summary>
		private static void IncT2RowBySubject(Rik83Row row, Rik83Stat stat)
		{
			if (!stat.ProfileSubject.IsNullOrEmpty())
			{
				// Known subject names are matched after lowercasing and trimming; anything else
				// goes to the default branch.
				switch (stat.ProfileSubject.ToLower().Trim())
				{
					case "литература":
					case "русский язык":
						// Russian-language teachers who teach only in non-Russian classes go to
						// Col5 instead of Col4.
						if (stat.OnlyNotRussian)
						{
							row.Col5++;
							break;
						}
						row.Col4++;
						break;
					case "язык народов российской федерации":
						row.Col6++;
						break;
					case "право":
					case "всеобщая история":
					case "история":
					case "обществознание":
					case "граждановедение":
						row.Col7++;
						break;
					case "информатика":
					case "информатика и вт":
						row.Col8++;
						break;
					case "физика":
						row.Col9++;
						break;
					case "алгебра":
					case "геометрия":
					case "математика":
						row.Col10++;
						break;
					case "химия":
						row.Col11++;
						break;
					case "география":
						row.Col12++;
						break;
					case "биология":
						row.Col13++;
						break;
					case "музыка":
						row.Col18++;
						break;
					case "изобразительное искусство":
						row.Col19++;
						break;
					case "черчение":
						row.Col19++;
						break;
					case "физическая культура":
						row.Col20++;
						break;
					case "технология":
					case "трудовое обучение":
						row.Col21++;
						break;
					case "естествознание":
					case "искусство":
					case "мировая художественная культура":
					case "окружающий мир":
					case "основы агрономии":
					case "основы животноводства":
					case "природоведение":
					case "экономика":
					case "другой":
						row.Col22++;
						break;
					default:
						if (!stat.ProfileSubject.IsNullOrEmpty())
						{
							var pr = stat.ProfileSubject.ToLower();

							// Foreign languages are found by substring of the lowercased,
							// untrimmed name, checked in this order: English to Col14, French to
							// Col16, German to Col15, then any other name containing "язык" to
							// Col17. Other unknown subjects count nowhere.
							if (pr.IndexOf("англи") != -1)
								row.Col14++;
							else if (pr.IndexOf("франц") != -1)
								row.Col16++;
							else if (pr.IndexOf("немец") != -1)
								row.Col15++;
							else if (pr.IndexOf("язык") != -1)
								row.Col17++;
						}
						break;
				}
			}
			if (stat.IsObjTeacher)
				row.Col25++;

			if (stat.Stavka.ToLower() == "мастер производственного обучения")
			{
				int selh = 0, avt = 0, oborg = 0;

				// Each lowercased subject is scored for agricultural, office-technology and
				// automobile substrings; one subject can score for more than one.
				foreach (var s in stat.Subjects.Select(t => t.ToLower()))
				{
					if (s.IndexOf("сельск") > -1)
						selh++;
					if (s.IndexOf("оргтех") > -1)
						oborg++;
					if (s.IndexOf("автомоб") > -1)
						avt++;
				}
				if (selh != 0 || oborg != 0 || avt != 0)
				{
					// The highest score wins, and ties go first to agriculture, then to
					// automobiles: for example selh 1, avt 1, oborg 0 raises Col23. A master with
					// no matching subject raises none of the three.
					if (selh >= avt && selh >= oborg)
					{
						row.Col23++;
					}
					else if (avt >= selh && avt >= oborg)
					{
						row.Col24++;
					}
					else if (oborg >= avt && oborg >= selh)
					{
						row.Col26++;
					}
				}
			}
		}

		/// <summary>
		/// Keeps stats whose position contains param and whose "not teaching" status equals
		/// isTeacher, so passing true keeps only staff with the "Не ведет преподавание" profile.
		/// param must be lowercase, since it is matched against the lowercased position.
		/// </summary>
		private static IList<Rik83Stat> ToStrXXXList(IEnumerable<Rik83Stat> list, string param, bool isTeacher)
		{
			return list.Where(stat => stat.Stavka.ToLower().IndexOf(param) != -1 && (stat.TeacherProfile == "Не ведет преподавание") == isTeacher).ToList();
		}

		private static IList<Rik83Stat> ToStr12List(IEnumerable<Rik83Stat> list)
		{
			// Row 12: exact lowercased educator titles held by staff who do not teach.
			var result =
				list.Select(stat => new { stat, lowerStavka = stat.Stavka.ToLower() })
					.Where(
						a =>
						(a.lowerStavka == "классный воспитатель" || a.lowerStavka == "помошник воспитателя" ||
						 a.lowerStavka == "старший воспитатель" || a.lowerStavka == "воспитатель") &&
						a.stat.TeacherProfile == "Не ведет преподавание").Select(a => a.stat);
			return result.ToList();
		}

		private static List<Rik83Stat> ToStr13List(IEnumerable<Rik83Stat> list)
		{
			// Row 13: the "педагог-организатор" title or any position containing "вожат", for
			// non-teaching staff only.
			var result =
				list.Select(stat => new { stat, lowerStavka = stat.Stavka.ToLower() })
					.Where(
						a =>
						(a.stat.Stavka.ToLower() == "педагог-организатор" || a.stat.Stavka.ToLower().IndexOf("вожат") != -1) &&
						a.stat.TeacherProfile == "Не ведет преподавание").Select(a => a.stat);
			return result.ToList();
		}

		private static List<Rik83Stat> LogopedList(IEnumerable<Rik83Stat> list)
		{
			// Any position containing "логопед" qualifies; teaching staff are excluded.
			var result =
				list.Select(stat => new { stat, lowerStavka = stat.Stavka.ToLower() })
					.Where(
						a =>
						(a.stat.Stavka.ToLower() == "учитель-логопед" || a.stat.Stavka.ToLower().IndexOf("логопед") != -1) &&
						a.stat.TeacherProfile == "Не ведет преподавание").Select(a => a.stat);
			return result.ToList();
		}

		private static List<Rik83Stat> PsyhologList(IEnumerable<Rik83Stat> list)
		{
			// Any position containing "психолог" qualifies; teaching staff are excluded.
			var result =
				list.Select(stat => new { stat, lowerStavka = stat.Stavka.ToLower() })
					.Where(
						a =>
						(a.stat.Stavka.ToLower() == "педагог-психолог" || a.stat.Stavka.ToLower().IndexOf("психолог") != -1) &&
						a.stat.TeacherProfile == "Не ведет преподавание").Select(a => a.stat);
			return result.ToList();
		}

		private static List<Rik83Stat> SocPedagogList(IEnumerable<Rik83Stat> list)
		{
			// Unlike the lists above, this one applies no teaching-profile filter: any position
			// containing "социальный" counts, whether or not the worker teaches.
			var result =
				list.Select(stat => new { stat, lowerStavka = stat.Stavka.ToLower() })
					.Where(
						a => (a.stat.Stavka.ToLower() == "социальный педагог" || a.stat.Stavka.ToLower().IndexOf("социальный") != -1)).
					Select(a => a.stat);
			return result.ToList();
		}

		private static List<Rik83Stat> PedagogAddEducList(IEnumerable<Rik83Stat> list)
		{
			// Any position containing "дополнительного" counts, whether or not the worker teaches.
			var result =
				list.Select(stat => new { stat, lowerStavka = stat.Stavka.ToLower() })
					.Where(
						a =>
						(a.stat.Stavka.ToLower() == "педагог дополнительного образования" || a.stat.Stavka.ToLower().IndexOf("дополнительного") != -1)).Select(a => a.stat);
			return result.ToList();
		}
		private static List<Rik83Stat> OBSHTeacherList(IEnumerable<Rik83Stat> list)
		{
			// Selects by teaching profile alone; the position text is not checked.
			var result =
				list.Select(stat => new { stat, lowerStavka = stat.Stavka.ToLower() })
					.Where(
						a =>
						a.stat.TeacherProfile == "Только ОБЖ").Select(a => a.stat);
			return result.ToList();
		}

		/// <summary>
		/// Returns the masters with any subject containing type and removes them from the caller's
		/// list, so a later call never sees them again.
		/// </summary>
		private static List<Rik83Stat> MasterList(IList<Rik83Stat> masters, string type)
		{
			var list = masters.Where(t => t.Subjects.Any(s => s.ToLower().Contains(type))).ToList();
			foreach (var rik83Stat in list)
			{
				masters.Remove(rik83Stat);
			}
			return list.ToList();
		}

		private static IList<Rik83Stat> ToStr14or15List(IEnumerable<Rik83Stat> list, string ouType)
		{
			// StartsWith makes "Коррекционная" match both correctional types, so row 14 includes
			// the boarding schools and row 15 is a subset of it. Non-teaching staff are left out.
			return list.Where(stat => stat.TypeOu.StartsWith(ouType) && stat.TeacherProfile != "Не ведет преподавание").ToList();
		}

		/// <summary>
		/// Counts positions containing "дефект" at the chosen school type under the same prefix
		/// rule, so row 16 includes row 17; no teaching-profile filter applies.
		/// </summary>
		private static IList<Rik83Stat> ToStr16or17List(IEnumerable<Rik83Stat> list, string param)
		{
			// The type is tested against the school type (TypeOu), as in ToStr14or15List.
			return
				list.Where(stat => stat.TypeOu.StartsWith(param) && stat.Stavka.ToLower().IndexOf("дефект") != -1).ToList();
		}

		/// <summary>
		/// Col3 counts matching non-Russian-only teachers, and Col4 counts those older than 55,
		/// using a plain age test rather than the IsPensioner test used elsewhere.
		/// </summary>
		private static Rik83Row calculateStr20_21(IEnumerable<Rik83Stat> list, string subject, string namerow)
		{
			var sr = new Rik83Row { Title = namerow };
			foreach (var item in list)
			{
				if (item.ProfileSubject == subject && item.OnlyNotRussian)
				{
					sr.Col3++;
					if (item.Vozrast > 55) sr.Col4++;
				}
			}
			return sr;
		}

		/// <summary>
		/// Adds columns 3-26 of every row given, and an empty input gives all zeros. When called
		/// for row 10, it sees only rows 1-9, since it runs before anything else is appended.
		/// </summary>
		private static Rik83Row Rik83ColsSum(IEnumerable<Rik83Row> list, string namerow)
		{
			var sr = new Rik83Row { Title = namerow };
			foreach (var item in list)
			{
				sr.Col3 += item.Col3;
				sr.Col4 += item.Col4;
				sr.Col5 += item.Col5;
				sr.Col6 += item.Col6;
				sr.Col7 += item.Col7;
				sr.Col8 += item.Col8;
				sr.Col9 += item.Col9;
				sr.Col10 += item.Col10;
				sr.Col11 += item.Col11;
				sr.Col12 += item.Col12;
				sr.Col13 += item.Col13;
				sr.Col14 += item.Col14;
				sr.Col15 += item.Col15;
				sr.Col16 += item.Col16;
				sr.Col17 += item.Col17;
				sr.Col18 += item.Col18;
				sr.Col19 += item.Col19;
				sr.Col20 += item.Col20;
				sr.Col21 += item.Col21;
				sr.Col22 += item.Col22;
				sr.Col23 += item.Col23;
				sr.Col24 += item.Col24;
				sr.Col25 += item.Col25;
				sr.Col26 += item.Col26;
			}
			return sr;
		}

		/// <summary>
		/// Builds one statistics row: Col3 is the head count, Col4 pensioners, Col5 women,
		/// Col6-Col9 education, Col10-Col14 teaching-experience bands and Col15-Col26 Razriad 7 to
		/// 18. Unless master is true, ОБЖ-only teachers and positions named exactly "Мастер
		/// производственного обучения" are skipped.
		/// </summary>
		private static Rik83Row calculateStr(IEnumerable<Rik83Stat> WorkerInfoList, string title, bool master)
		{
			var sr = new Rik83Row { Title = title };
			foreach (var item in WorkerInfoList)
			{
				if (master == false)
					if (item.TeacherProfile == "Только ОБЖ" || item.Stavka == "Мастер производственного обучения")
						continue;
				sr.Col3++;
				if (item.IsPensioner()) sr.Col4++;
				if (item.Sex == Sex.Female) sr.Col5++;
				var eduType = item.Education.ToRik83EduType();

				switch (eduType)
				{
					case Rik83EduType.Higher:
						sr.Col6++;
						break;
					case Rik83EduType.UncompletedHigher:
						sr.Col7++;
						break;
					case Rik83EduType.SecondaySpecial:
						sr.Col8++;
						break;
					// Secondary common education is counted in both Col9 and Col8, so Col8
					// includes Col9; other education types raise no column.
					case Rik83EduType.SecondaryCommon:
						sr.Col9++;
						sr.Col8++;
						break;
				}
				// The bands are [0,2), [2,5), [5,10), [10,20) and 20 or more years. PedStaz -1,
				// set when there is no teaching record, falls in none of them.
				if (item.PedStaz < 2 && item.PedStaz >= 0) sr.Col10++;
				if (item.PedStaz < 5 && item.PedStaz >= 2) sr.Col11++;
				if (item.PedStaz < 10 && item.PedStaz >= 5) sr.Col12++;
				if (item.PedStaz < 20 && item.PedStaz >= 10) sr.Col13++;
				if (item.PedStaz >= 20) sr.Col14++;
				var pFiveAdd = item.Razriad;

				if (pFiveAdd >= 7 && pFiveAdd <= 18)
				{
					// Razriad 7 maps to Col15, and each step up moves one column, up to 18 in
					// Col26; CreateWorkerInfo defaults a missing rating to 7.
					switch (pFiveAdd - 7)
					{
						case 0:
							sr.Col15++;
							break;
						case 1:
							sr.Col16++;
							break;
						case 2:
							sr.Col17++;
							break;
						case 3:
							sr.Col18++;
							break;
						case 4:
							sr.Col19++;
							break;
						case 5:
							sr.Col20++;
							break;
						case 6:
							sr.Col21++;
							break;
						case 7:
							sr.Col22++;
							break;
						case 8:
							sr.Col23++;
							break;
						case 9:
							sr.Col24++;
							break;
						case 10:
							sr.Col25++;
							break;
						case 11:
							sr.Col26++;
							break;
					}
				}
			}
			// Whoever fell in no experience band is added to Col11, so the bands always sum to
			// Col3. For example, 3 workers with one at -1 give bands summing to 2, and Col11 gains
			// 1. Workers with a Razriad outside 7-18 are added to Col20 in the same way.
			sr.Col11 = sr.Col11 + (sr.Col3 - (sr.Col10 + sr.Col11 + sr.Col12 + sr.Col13 + sr.Col14));
			sr.Col20 = sr.Col20 + (sr.Col3 - (sr.Col15 + sr.Col16 + sr.Col17 + sr.Col18 + sr.Col19 + sr.Col20 + sr.Col21 + sr.Col22 + sr.Col23 + sr.Col24 + sr.Col25 + sr.Col26));
			return sr;
		}

		/// <summary>
		/// Counts non-Russian-only workers in Col3 and the pensioners among them in Col4.
		/// </summary>
		private static Rik83Row calculateStr19(IEnumerable<Rik83Stat> list, string namerow)
		{
			var sr = new Rik83Row { Title = namerow };
			foreach (var item in list)
			{
				if (!item.OnlyNotRussian) continue;
				sr.Col3++;
				if (item.IsPensioner()) sr.Col4++;
			}
			return sr;
		}


		//Преподает ли worker только в неРусских классах
		private bool teachesInOnlyNotRussianClasses(Rik83Stat stat)
		{
			// Collects the distinct class languages of every group the worker has lessons in.
			var langs = session.CreateQuery(@"select distinct lig.Group.SchoolClass.Language
				from LessonsInGroup lig
				where lig.Lesson.Teacher.Id = ?").SetParameter(0, stat.WorkerId).List();
			// True only when exactly one language is found and it is not "русский" in any letter
			// case; no lessons or a mix of languages give false.
			return langs.Count == 1 && Convert.ToString(langs[0]).ToLower() != "русский";
		}

		private static IList<Rik83Stat> GetDirectedList(string rowName, IEnumerable<Rik83Stat> list)
		{
			// Matches TypeOu and the Stavka text exactly. CreateWorkerInfo renames directing
			// positions to "Директор" or "Заместитель", which is what these matches rely on.
			Func<string, string, IList<Rik83Stat>> getList = (ouType, job) => list.Where(s => s.TypeOu == ouType && s.Stavka == job).ToList();
			switch (rowName)
			{
				case "Директоров начальных":
					return getList("Начальная школа", "Директор");
				case "Директоров основных":
					return getList("Основная школа", "Директор");
				case "Директоров средних":
					return getList("Средняя школа", "Директор");
				case "Заместителей директоров начальных":
					return getList("Начальная школа", "Заместитель");
				case "Заместителей директоров основных":
					return getList("Основная школа", "Заместитель");
				case "Заместителей директоров средних":
					return getList("Средняя школа", "Заместитель");
				// An unknown row name yields an empty list and thus a zero row.
				default:
					return new List<Rik83Stat>();
			}
		}

		public virtual Stazh GetStazh(Worker w)
		{
			// Expects at most one Stazh per worker, since NHibernate's UniqueResult throws on
			// more; without one, a Stazh is created from the worker instead.
			var stazh = session.CreateQuery("from Stazh stazh where stazh.Worker=?").SetParameter(0, w).UniqueResult<Stazh>();
			return stazh ?? w.CreateStazh();
		}

		/// <summary>
		/// Turns active positions into stats, one per kept position, so a worker with two positions
		/// yields two stats. Each kept position costs several queries: leave, Stazh, non-Russian
		/// classes, class mastership and correctional lessons.
		/// </summary>
		private List<Rik83Stat> CreateWorkerInfo(IEnumerable<Stavka> BaseWorkerList, StudyYear studyYear)
		{
			var educationType =
				new EnumDict<EducationType, EducationTypeEx>(DictionaryDao.GetAll<EducationTypeEx>());

			var rep = studyYear.GosReportDate;
			var list = new List<Rik83Stat>();

			foreach (var stavka in BaseWorkerList)
			{
				string lowerStavka = stavka.Job.PositionName.ToLower();
				var isLibrarian = lowerStavka == "заведующий библиотекой" || lowerStavka == "библиотекарь";

				// Workers with a vacation of a DecretVacations type covering the report date are
				// dropped, except librarians.
				if (isDecretVacationWorker(stavka.Worker, studyYear.GosReportDate) && !isLibrarian) continue;

				var stat = new Rik83Stat
				{

					Fio = stavka.Worker.Person.Fio.LongFio,
					WorkerId = stavka.Worker.Id,
					Stavka = stavka.Job.PositionName,
					Sex = stavka.Worker.Person.Sex.Value,
					TypeOu = GetOuType(stavka.Worker.Ou),
					Subjects = stavka.Worker.Subjects.Select(s => s.ShortText.ToLower()).ToList()
				};

				var s1 = GetStazh(stavka.Worker);
				// Without a teaching-experience record PedStaz becomes -1, and directing staff are
				// dropped unless they are in the ZavLib group or are librarians.
				if (s1.TeachingJob.IsEmpty)
				{
					stat.PedStaz = -1;
					if (stavka.Job.JobGroup.IsDirector() && stavka.Job.JobGroup != JobGroupType.ZavLib && !isLibrarian)
						continue;
				}
				else
					stat.PedStaz = s1.TeachingJob.Years;

				// SetTeacherProfile runs first: the two skips below read stat.ProfileSubject after
				// it, and the class-master check then overrides TeacherProfile.
				SetTeacherProfile(stat, studyYear, stavka.Worker);
				// Primary-class and music-teacher posts with no profile subject are dropped unless
				// the position is a librarian's.
				if (stavka.Job.JobPost == JobPost.BeginClassesTeacher && string.IsNullOrEmpty(stat.ProfileSubject) && !isLibrarian) continue;  //учит 1 класса
				if (stavka.Job.JobPost == JobPost.MusicTeacher && string.IsNullOrEmpty(stat.ProfileSubject) && !isLibrarian) continue;  //учит муз

				// Being class master of any class of type 4 or lower makes the worker a
				// primary-class teacher regardless of subject.
				if (isClassMasterInBeginClasses(stavka.Worker, studyYear))
					stat.TeacherProfile = "Учитель начальных классов";

				stat.Education = stavka.Worker.Education ?? EducationType.NEUK;
				stat.EducationText = stavka.Worker.Education.HasValue ? (string)educationType[stavka.Worker.Education.Value] : string.Empty;

				// Age is in whole years at the report date: the year difference, less one if the
				// birthday has not come yet. For example, a difference of 40 with the birthday a
				// month after the report day gives 39, and a missing birth date gives 0.
				var bDate = stavka.Worker.Person.BirthDate ?? rep;
				stat.Vozrast = rep.Year - bDate.Year;
				if (rep.Month < bDate.Month || (rep.Month == bDate.Month && rep.Day < bDate.Day))
					stat.Vozrast--;
				// A missing rating counts as Razriad 7, the lowest value calculateStr maps to a
				// column.
				stat.Razriad = stavka.Rating != null ? stavka.Rating.Number : 7;

				stat.OnlyNotRussian = teachesInOnlyNotRussianClasses(stat);
				// IsDirected keeps directing staff out of rows 1-3, and their renamed Stavka feeds
				// GetDirectedList.
				stat.IsDirected = stavka.Job.JobGroup.IsDirector();

				if (stat.IsDirected)
				{
					stat.Stavka = stavka.Job.JobPost == JobPost.Director ? "Директор" : "Заместитель";
				}

				// A teacher whose lessons are all in correctional classes is moved to the
				// correctional school type, unless already in a boarding-type school, so ordinary
				// schools can contribute to rows 14-17.
				if (stat.TypeOu != "Коррекционная школа-интернат" && isCorectedClassTeacher(stavka.Worker, studyYear))
				{
					stat.TypeOu = "Коррекционная";
				}

				list.Add(stat);
			}
			return list;
		}

		private bool isCorectedClassTeacher(Worker worker, StudyYear year)
		{
			// Counts this year's lesson-group pairs in correctional classes first, then all of the
			// teacher's pairs.
			var cnt = session.CreateQuery(
				@"select count(*)
                from Lesson l inner join l.Groups g 
                where   l.Teacher = :worker and
                        g.SchoolClass.CorrectionType is not null and
                        g.SchoolClass.StudyPlan.StudyYear = :year")
				.SetParameter("worker", worker)
				.SetParameter("year", year)
				.UniqueResult<long>();

			var cnt2 = session.CreateQuery(
				 @"select count(*)
                from Lesson l inner join l.Groups g 
                where   l.Teacher = :worker and
                        g.SchoolClass.StudyPlan.StudyYear = :year")
				 .SetParameter("worker", worker)
				 .SetParameter("year", year)
				 .UniqueResult<long>();

			// True only if there is at least one pair and all are correctional: 4 of 4 gives true,
			// while 3 of 4 or 0 of 0 gives false.
			return cnt > 0 && cnt == cnt2;
		}

		private bool isDecretVacationWorker(Worker worker, DateTime date)
		{
			// SetMaxResults(1) lets UniqueResult return a single row even when several leaves
			// cover the date.
			var query = session.CreateQuery(@"select 1
				    from Vacation vc
				    where vc.ExtraVacationType in (:decret) and vc.Worker = :worker and 
                    :now between vc.VacationPeriod.BeginDate and vc.VacationPeriod.EndDate")
				.SetParameter("worker", worker)
				.SetParameter("now", date)
				.SetParameterList("decret", VacationType.DecretVacations)
				.SetMaxResults(1);
			var eventForWorker = query.UniqueResult();

			return eventForWorker != null;
		}

		private bool isClassMasterInBeginClasses(Worker worker, StudyYear year)
		{
			// Takes the lowest class type the worker leads this year. None gives null and false,
			// while, for example, classes of type 3 and 7 give 3 and true.
			var classType = session.CreateQuery(
				@"select min(sc.ClassType)
                    from SchoolClass sc 
                    where sc.ClassMaster=:worker and sc.StudyPlan.StudyYear = :year")
				.SetParameter("worker", worker)
				.SetParameter("year", year)
				.UniqueResult();

			if (classType == null) return false;

			return Convert.ToInt32(classType) <= 4;
		}

		/// <summary>
		/// The order of checks sets precedence: the boarding correctional class first, then any
		/// correction school, then beginner; any remaining school that is not basic counts as
		/// secondary.
		/// </summary>
		private static string GetOuType(Ou ou)
		{
			if (ou.Passport.OuClass == OuClass.CorrSchoolForHandicapped)
				return "Коррекционная школа-интернат";
			if (ou.IsCorrectionSchool)
				return "Коррекционная";
			if (ou.IsBeginnerSchool())
				return "Начальная школа";
			if (!ou.IsBasicSchool())
				return "Средняя школа";
			return "Основная школа";
		}

		/// <summary>
		/// Возвращае список ставок преподавателей, действующих на дату date
		/// </summary>
		public IList<Stavka> GetWorkersListToRik83(IList<Ou> ouList, DateTime date)
		{
			// Positions whose period covers date, of the staff job type or with none, at the given
			// schools, ordered by school and family name.
			var query = session.CreateQuery(@"from Stavka st 
								where (:date between st.Period.BeginDate and st.Period.EndDate ) 
								and (st.JobType = :jobType or st.JobType is null) and st.Worker.Ou.Id in (:ouList)
								order by st.Worker.Ou.Id, st.Worker.Person.Fio.Family")
				.SetParameter("date", date)
				.SetParameter("jobType", JobType.WorkerWithStaff);

			// The ordering holds only within each chunk of school ids.
			var result = PagedQueryList<Stavka, Ou>(query, "ouList", ouList, new List<Stavka>());


			return result;
		}

		/// <summary>
		/// Runs the same query once per chunk of at most 999 ids, rebinding paramName each time and
		/// appending to result; for example, 2500 schools give queries of 999, 999 and 502 ids. An
		/// empty collection runs no query and returns result as passed.
		/// </summary>
		private static IList<T> PagedQueryList<T, L>(IQuery query, string paramName, ICollection<L> ouList, List<T> result) where L : IHasId
		{
			for (int i = 0; i < ouList.Count; i += 999)
			{
				var subList = ouList.Skip(i).Take(999);
				var chunk = subList.Select(ou => ou.Id).ToArray();
				result.AddRange(query.SetParameterList(paramName, chunk).List<T>());
			}
			return result;
		}

		/// <summary>
		/// Each total is OuPropertyDao.Sum over all schools for the year, cast to int.
		/// </summary>
		private Rik83Property getSummByProp(IList<Ou> ouList, StudyYear year)
		{
			// 45000591	1. Педагог. ставок информатика/экономика/новые информ. технологии/ 
			// 45000599	8. Педагог. ставок организация воспитательного процесса заместитель о/у по воспитательной работе/
			// 45000593	2. Педагог.ставок дефектолог (логопед)/
			// 45000595	3. Педагог.ставок педагог - психолог/
			// 45000597	4. Педагог.ставок социальный педагог/
			return new Rik83Property
			{
				BaseInformaticWorker = (int)OuPropertyDao.Sum(ouList, year, OuPropertyType.BaseInformaticWorkerPropertyType),

				AddEducationWorker = (int)OuPropertyDao.Sum(ouList, year, OuPropertyType.AddEducationWorkerPropertyType),

				LogopedWorker = (int)OuPropertyDao.Sum(ouList, year, OuPropertyType.LogopedWorkerPropertyType),

				PsychologWorker = (int)OuPropertyDao.Sum(ouList, year, OuPropertyType.PsychologWorkerPropertyType),

				SocyalWorker = (int)OuPropertyDao.Sum(ouList, year, OuPropertyType.SocyalWorkerPropertyType),
			};
		}

		private Rik83Row CalculateStrVacancy(ICollection<Ou> ouList, DateTime date)
		{
			var sr = new Rik83Row { Title = "Число вакантных должностей" };

			// Vacancies whose period covers date, fetched in the same id chunks as positions.
			var query = session.CreateQuery(@"from Vacancy v 
where v.Ou.Id in (:ouList) and :date between v.Period.BeginDate and v.Period.EndDate")
				.SetParameter("date", date);

			var vacancyList = PagedQueryList<Vacancy, Ou>(query, "ouList", ouList, new List<Vacancy>());

			foreach (var item in vacancyList)
			{
				// The exact subject text picks one column, and Col3 counts the vacancy. Combined
				// subjects count once, in one column: "Физика и математика" goes only to Col9. ОБЖ
				// goes to Col25 without entering Col3, and unlisted texts are ignored.
				switch (item.SubjectVacancy.Text)
				{
					case "Русский язык и литература": sr.Col4++; sr.Col3++; break;
					case "История": sr.Col7++; sr.Col3++; break;
					case "Математика": sr.Col10++; sr.Col3++; break;
					case "Информатика": sr.Col8++; sr.Col3++; break;
					case "Физика и математика": sr.Col9++; sr.Col3++; break;
					case "Физика": sr.Col9++; sr.Col3++; break;
					case "Биология": sr.Col13++; sr.Col3++; break;
					case "Химия": sr.Col11++; sr.Col3++; break;
					case "Биология и химия": sr.Col13++; sr.Col3++; break;
					case "География": sr.Col12++; sr.Col3++; break;
					case "Биология и география": sr.Col13++; sr.Col3++; break;
					case "Английский язык": sr.Col14++; sr.Col3++; break;
					case "Немецкий язык": sr.Col15++; sr.Col3++; break;
					case "Французский язык": sr.Col16++; sr.Col3++; break;
					case "Физкультура": sr.Col20++; sr.Col3++; break;
					case "Инструктор по физкультуре": sr.Col20++; sr.Col3++; break;
					case "ОБЖ": sr.Col25++; break;
					case "ИЗО и черчение": sr.Col19++; sr.Col3++; break;
					case "Технология мальчики": sr.Col21++; sr.Col3++; break;
					case "Технология девочки": sr.Col21++; sr.Col3++; break;
					case "Музыкальное образование": sr.Col18++; sr.Col3++; break;
					case "Другой предмет": sr.Col22++; sr.Col3++; break;
					case "Адаптивная физкультура": sr.Col20++; sr.Col3++; break;
				}
			}
			return sr;
		}
		/// <summary>
		/// Merges per-area reports into one by adding rows with the same index, so every report
		/// must come from CollectInfo with its rows in the same order.
		/// </summary>
		public override DtoReport Sum(IList<DtoReport> reports)
		{
			KAssert.IsNotNull(reports);
			KAssert.IsTrue(reports.Count > 0);
			KAssert.IsTrue(reports[0] is Rik83Data);
			// Only the first element is checked for type; Cast throws InvalidCastException on a
			// later report of another type.
			// A report of an area without eligible schools has no tables and adds nothing.
			var reportList = reports.Cast<Rik83Data>().Where(t => t.T1 != null).ToList();
			// If no report has tables, the first one is returned unchanged.
			if (reportList.Count == 0) return reports[0];
			Rik83Data src = reportList.First();
			// The first report's rows seed new lists. WorkerStats come from the first report only,
			// while OtherStats are totalled over all reports.
			var result = new Rik83Data
			{
				ReportType = ReportType.Rik83,
				T1 = new List<Rik83Row>(src.T1),
				T2 = new List<Rik83Row>(src.T2),
				T3 = new List<Rik83Row>(src.T3),
				WorkerStats = new List<Rik83Stat>(src.WorkerStats),
				OtherStats = new Rik83Property
				{
					AddEducationWorker = reportList.Sum(t => t.OtherStats.AddEducationWorker),
					BaseInformaticWorker = reportList.Sum(t => t.OtherStats.BaseInformaticWorker),
					LogopedWorker = reportList.Sum(t => t.OtherStats.LogopedWorker),
					PsychologWorker = reportList.Sum(t => t.OtherStats.PsychologWorker),
					SocyalWorker = reportList.Sum(t => t.OtherStats.SocyalWorker),
				}
			};
			foreach (var report in reportList.Skip(1))
			{
				for (int i = 0; i < report.T1.Count; i++)
				{
					// Rows are paired by index and combined with Rik83Row's addition operator.
					result.T1[i] = result.T1[i] + report.T1[i];
				}
				for (int i = 0; i < report.T2.Count; i++)
				{
					result.T2[i] = result.T2[i] + report.T2[i];
				}
				for (int i = 0; i < report.T3.Count; i++)
				{
					result.T3[i] = result.T3[i] + report.T3[i];
				}
			}
			return result;
		}
	}
}
