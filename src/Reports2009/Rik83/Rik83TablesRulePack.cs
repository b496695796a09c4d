/*
 * Defines the row layouts of five staff-count tables. Each public static field is a KeyValuePair:
 * the key holds the Russian row labels in row order, so label index 0 is row 01, and the value
 * holds one calculator per row. Leaf rows are Rik83LineCalc entries built from a row number and a
 * predicate over a Rik83WorkerInfo. Some also take a second predicate over a nullable subject
 * value t. Totals are Rik83SumLineCalc entries placed after every row they name. The shared
 * UzkieSpeci list and IsManagerForSmallTables feed only the three smaller tables, and Table38 and
 * Table40 break teachers down by subject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DB.Objects;
using Contracts.DTO.Dictionaries;

namespace DB.Reports2009.Rik83
{
    /// <summary>
    /// The class holds only static data and one helper. Its table fields are built once, in textual
    /// order, when the type is initialised. The lambdas in them read UzkieSpeci only when they are
    /// evaluated, not when the fields are built.
    /// </summary>
    public static class Rik83TablesRulePack
    {
		/// <summary>
		/// Backing store for UzkieSpeci. It stays null until the property is first read and then
		/// keeps the same list for the life of the process.
		/// </summary>
		private static List<long> uzkieSpeci;
		/// <summary>
		/// Job ids left out of row 04 ("из них учителя") of Table06, Table07 and Table08. A worker
		/// in the Uchitel group whose job id is listed here counts in row 03 but not in row 04.
		/// </summary>
		private static IList<long> UzkieSpeci
		{
			get
			{
				// Lazy fill: the list is built on the first read only, and every later read
				// returns that same instance.
				if (uzkieSpeci == null)
				{
					// The five fixed ids are the posts named in the inline comments. Table38 and
					// Table40 each give these same ids their own single-id rows.
					uzkieSpeci = new List<Int64>() { 13 /*Учитель (лог)*/, 17 /*Мастер п/о*/, 27 /*Педагог-психолог*/, 26 /*Социальный педагог*/, 150 /*Тьютор*/};
					// AddRange copies the ids present in Job.InnerIdValue.Vospitateli at the
					// moment of the first read. Any later change to that collection is not
					// reflected in this list.
					uzkieSpeci.AddRange(Job.InnerIdValue.Vospitateli);
				}
				// Callers get the list through an IList, and they only call Contains on it.
				// Contains scans the list linearly, which is cheap for a list this short.
				return uzkieSpeci;
			}
		}

		/// <summary>
		/// Row 02 predicate for the three smaller tables. A worker counts if the job group is
		/// Director or Rukovoditel, or if the job id is 43. Unlike row 04 of Table38 and Table40,
		/// it does not consult Job.InnerIdValue.ZamiDirectora.
		/// </summary>
		public static bool IsManagerForSmallTables(Rik83WorkerInfo w)
		{
			// Both w and w.Job are dereferenced without a check, so a null worker or job throws a
			// NullReferenceException here.
			return w.Job.JobGroup == JobGroupType.Director || w.Job.JobGroup == JobGroupType.Rukovoditel || w.Job.Id == 43;
		}

        /// <summary>
        /// Six rows and six calculators. Row 03 counts every Uchitel-group worker. Row 04 keeps
        /// only those whose job id is not in UzkieSpeci and whose subject value t is non-null. For
        /// example, a Uchitel-group worker with job id 27 lands in row 03 only. Row 04 is listed
        /// before its parent row 03 and has KeepCounted set. Row 01 sums 02, 03, 05 and 06, which
        /// matches its label and leaves out the subset row 04. NeedVacancy is set on the manager,
        /// support, service and total rows, but not on the teacher rows.
        /// </summary>
        public static KeyValuePair<string[], AbstractRik83LineCalc[]> Table06 = new KeyValuePair<string[], AbstractRik83LineCalc[]>(new string[] { "Всего работников учреждений\r\n(сумма строк 02, 03, 05, 06)", 
			"в том числе\r\n   руководящие работники",
            "   педагогические работники",
			"     из них учителя",
			"   учебно-вспомогательный\r\n   персонал",
			"   обслуживающий персонал" }, new AbstractRik83LineCalc[] {
				// 02
                new Rik83LineCalc(2, IsManagerForSmallTables) { NeedVacancy = true },
				// 04
                new Rik83LineCalc(4, w => w.Job.JobGroup == JobGroupType.Uchitel && !UzkieSpeci.Contains(w.Job.Id), t => t != null) {
				    KeepCounted = true
				},
				// 03
                new Rik83LineCalc(3, w => w.Job.JobGroup == JobGroupType.Uchitel),
				// 05
                new Rik83LineCalc(5, w => w.Job.JobGroup == JobGroupType.UchVspo) { NeedVacancy = true },
				// 06
                new Rik83LineCalc(6, w => w.Job.JobGroup == JobGroupType.Obslugivanie) { NeedVacancy = true },
				// 01
                new Rik83SumLineCalc(1, 2, 3, 5, 6) { NeedVacancy = true }
			});

	    /// <summary>
	    /// Table06 plus a preschool row 06, which counts UchVspo or Uchitel workers with the
	    /// IsRow39 flag. This shifts the service staff to row 07. Both subset rows, 04 and 06, come
	    /// before the rows they narrow and have KeepCounted set. The total 01 adds 02, 03, 05 and
	    /// 07, so neither subset row is counted twice. Note that row 06 draws on two groups, so its
	    /// label refers back to both rows 03 and 05.
	    /// </summary>
	    public static KeyValuePair<string[], AbstractRik83LineCalc[]> Table07 = new KeyValuePair<string[], AbstractRik83LineCalc[]>(new string[] { "Всего работников учреждений\r\n(сумма строк 02, 03, 05, 07)", 
			"в том числе\r\n   руководящие работники",
            "   педагогические работники",
			"     из них учителя",
			"   учебно-вспомогательный\r\n   персонал",
			"   из них (из стр. 03 и 05):\r\n     педагогический и учебно-\r\n     вспомогательный персонал,\r\n     работающий с\r\n     дошкольными группами",
			"   обслуживающий персонал" }, new AbstractRik83LineCalc[] {
				// 02
                new Rik83LineCalc(2, IsManagerForSmallTables) { NeedVacancy = true },
				// 04
                new Rik83LineCalc(4, w => w.Job.JobGroup == JobGroupType.Uchitel && !UzkieSpeci.Contains(w.Job.Id), t => t != null)
                    {
				        KeepCounted = true
				    },
				// 06
                new Rik83LineCalc(6, w => (w.Job.JobGroup == JobGroupType.UchVspo || w.Job.JobGroup == JobGroupType.Uchitel) && w.IsRow39) {
					KeepCounted = true
				},
				// 03
                new Rik83LineCalc(3, w => w.Job.JobGroup == JobGroupType.Uchitel),
				// 05
                new Rik83LineCalc(5, w => w.Job.JobGroup == JobGroupType.UchVspo) { NeedVacancy = true },
				// 07
                new Rik83LineCalc(7, w => w.Job.JobGroup == JobGroupType.Obslugivanie) { NeedVacancy = true },
				// 01
                new Rik83SumLineCalc(1, 2, 3, 5, 7) { NeedVacancy = true }
			});

		/// <summary>
		/// Eight rows. A new row 05 counts Uchitel-group workers with the IsRow36 flag. The
		/// preschool row moves to 07, and support and service staff move to 06 and 08. The three
		/// subset rows, 04, 07 and 05, all carry KeepCounted and precede the base rows 03 and 06.
		/// Only 02, 03, 06 and 08 feed the total 01. For example, a teacher with IsRow36 and
		/// IsRow39 counts in 03, 05 and 07 but adds only once to 01.
		/// </summary>
		public static KeyValuePair<string[], AbstractRik83LineCalc[]> Table08 = new KeyValuePair<string[], AbstractRik83LineCalc[]>(
			new string[] { "Всего работников учреждений\r\n(сумма строк 02, 03, 06, 08)", 
			"в том числе\r\n   руководящие работники",
			"   педагогические работники",
			"     из них учителя",
			"   из них (из стр. 03):\r\n     педагогический персонал,\r\n     работающий в классах для детей с\r\n     ограниченными возможностями\r\n     здоровья",
			"   учебно-вспомогательный\r\n   персонал",
			"   из них (из стр. 03 и 06):\r\n     педагогический и учебно-\r\n     вспомогательный персонал,\r\n     работающий с\r\n     дошкольными группами",
			"   обслуживающий персонал" }, new AbstractRik83LineCalc[] {
				// 02
                new Rik83LineCalc(2, IsManagerForSmallTables) { NeedVacancy = true },
				// 04
                new Rik83LineCalc(4, w => w.Job.JobGroup == JobGroupType.Uchitel && !UzkieSpeci.Contains(w.Job.Id), t => t != null) 
                    {
				    KeepCounted = true
				},
				// 07
                new Rik83LineCalc(7, w => (w.Job.JobGroup == JobGroupType.UchVspo || w.Job.JobGroup == JobGroupType.Uchitel) && w.IsRow39) {
					KeepCounted = true
				},
				// 05
                new Rik83LineCalc(5, w => w.Job.JobGroup == JobGroupType.Uchitel && w.IsRow36) {
				    KeepCounted = true
				},
				// 03
                new Rik83LineCalc(3, w => w.Job.JobGroup == JobGroupType.Uchitel),
				// 06
                new Rik83LineCalc(6, w => w.Job.JobGroup == JobGroupType.UchVspo) { NeedVacancy = true },
				// 08
                new Rik83LineCalc(8, w => w.Job.JobGroup == JobGroupType.Obslugivanie) { NeedVacancy = true },
				// 01
                new Rik83SumLineCalc(1, 2, 3, 6, 8) { NeedVacancy = true }
			});

		/// <summary>
		/// Thirty-eight labels and thirty-eight calculators, each row number used once. Rows 03–06
		/// split management: the Director group, the ZamiDirectora ids, job id 43, and the
		/// Rukovoditel group. Rows 35 and 36 use the flags IsRow36 and IsRow37, so flag names do
		/// not match row numbers here. Rows 28–33 each match a single job id, or the Vospitateli
		/// list for row 32. Rows 09–27 match teachers by subject value. Where a label gives a range
		/// (03-06, 09-27), the sum receives only its two end rows. Where a label lists rows, each
		/// one is passed.
		/// </summary>
		public static KeyValuePair<string[], AbstractRik83LineCalc[]> Table38
	    = new KeyValuePair<string[], AbstractRik83LineCalc[]>(new string[] { "Всего работников учреждения\r\n(сумма строк 02, 07, 37, 38)",
            "в том числе\r\n   руководящие работники\r\n   (сумма строк 03-06)",
            "   в том числе\r\n      директор",
            "     заместители директора",
            "     главный бухгалтер",
            "     другие руководящие\r\n     работники",
            "   педагогические работники\r\n   (сумма строк 08, 28-34)",
		    "   в том числе:\r\n     учителя (сумма строк 09-27)",
            "     в том числе:\r\n       русского языка и\r\n       литературы",
			"       нерусского языка и\r\n       литературы",
			"       истории, права,\r\n       обществознания,\r\n       экономики",
			"       математики",
			"       информатики",
			"       физики",
			"       химии",
			"       географии",
			"       биологии",
			"       английского языка",
			"       немецкого языка",
			"       французского языка",
			"       других иностранных\r\n       языков",
			"       музыки и пения",
			"       изобразительного\r\n       искусства, черчения",
			"       основ безопасности\r\n       жизнедеятельности",
			"       физической культуры",
			"       трудового обучения",
			"       прочих предметов",
		    "     учителя-логопеды",
			"     мастера производственного\r\n     обучения",
			"     педагоги-психологи",
			"     социальные педагоги",
			"     воспитатели",
			"     тьютеры",
			"     другие педагогические\r\n     работники",
			"   из них (из стр. 07):\r\n     педагогический персонал,\r\n     работающий в специальных\r\n     (коррекционных) классах\r\n     для детей с ограниченными\r\n     возможностями здоровья",
            "   из них (из стр. 07):\r\n     педагогический персонал,\r\n     получающий надбавки за\r\n     работу с детьми с ограни-\r\n     ченными возможностями\r\n     здоровья, обучающимися в\r\n     обычных классах",
		    "   учебно-вспомогательный\r\n   персонал",
		    "   обслуживающий персонал"},
	    new AbstractRik83LineCalc[] { 
			// 03
            new Rik83LineCalc(3, w => w.Job.JobGroup == JobGroupType.Director) { NeedVacancy = true },
			// 04
            new Rik83LineCalc(4, w => Job.InnerIdValue.ZamiDirectora.Contains(w.Job.Id)) { NeedVacancy = true },
			// 05
            new Rik83LineCalc(5, w => w.Job.Id == 43 ) { NeedVacancy = true },
			// 06
            new Rik83LineCalc(6, w => w.Job.JobGroup == JobGroupType.Rukovoditel) { NeedVacancy = true },
			// 35
            new Rik83LineCalc(35, w => w.Job.JobGroup == JobGroupType.Uchitel && w.IsRow36) { KeepCounted = true },
			// 36
            new Rik83LineCalc(36, w => w.Job.JobGroup == JobGroupType.Uchitel && w.IsRow37) { KeepCounted = true },
			// 08-27 - учителя
			// 28
			new Rik83LineCalc(28, w => w.Job.Id == 13) /*Учитель (лог)*/,
			// 29
			new Rik83LineCalc(29, w => w.Job.Id == 17) /*Мастер п/о*/,
			// 30
			new Rik83LineCalc(30, w => w.Job.Id == 27) /*Педагог-психолог*/,
			// 31
			new Rik83LineCalc(31, w => w.Job.Id == 26) /*Социальный педагог*/,
			// 32 
			new Rik83LineCalc(32, w => Job.InnerIdValue.Vospitateli.Contains(w.Job.Id)) /*Воспитатель*/,
			// 33
            new Rik83LineCalc(33, w => w.Job.Id == 150) /*Тьютор*/,

            // 09
            new Rik83LineCalc(9, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.rus_yaz_lit),
            // 10
            new Rik83LineCalc(10, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.nerus_yaz_lit),
            // 11
            new Rik83LineCalc(11, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.istoria),
            // 12
            new Rik83LineCalc(12, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.matematika),
            // 13
            new Rik83LineCalc(13, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.informatika),
            // 14
            new Rik83LineCalc(14, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.fizika),
			// 15
			new Rik83LineCalc(15, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.chimia),
            // 16
            new Rik83LineCalc(16, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.geografia),
            // 17
            new Rik83LineCalc(17, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.biologia),
            // 18
            new Rik83LineCalc(18, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.angl_yaz),
            // 19
            new Rik83LineCalc(19, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.german_yaz),
			// 20
            new Rik83LineCalc(20, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.franz_yaz),
			// 21
            new Rik83LineCalc(21, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.inostrannye_yazyki),
			// 22
            new Rik83LineCalc(22, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.muzyka_i_peniye),
			// 23
            new Rik83LineCalc(23, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.izo_i_cherchenie),
			// 24
            new Rik83LineCalc(24, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.obzh),
			// 25
            new Rik83LineCalc(25, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.ploskopsh),
			// 26
            new Rik83LineCalc(26, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.trudovoe_obuchenie),
            // 27
            new Rik83LineCalc(27, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.prochie),

            // конец учителей

            // 34
            new Rik83LineCalc(34, w => w.Job.JobGroup == JobGroupType.Uchitel),
			// 37 - УВС
            new Rik83LineCalc(37, w => w.Job.JobGroup == JobGroupType.UchVspo) { NeedVacancy = true },
			// 38 - Обслуживающий
            new Rik83LineCalc(38, w => w.Job.JobGroup == JobGroupType.Obslugivanie) { NeedVacancy = true },

			// 08
            new Rik83SumLineCalc(8, 9, 27),
			// 07
            new Rik83SumLineCalc(7, 8, 28, 29, 30, 31, 32, 33, 34),
			// 02
            new Rik83SumLineCalc(2, 3, 6) { NeedVacancy = true },
			// 01
			new Rik83SumLineCalc(1, 2, 7, 37, 38) { NeedVacancy = true }
	    }
	);

		/// <summary>
		/// Forty rows. It differs from Table38 in three ways. First, row 09 counts primary-class
		/// teachers (nachalnye_klassy), so each subject row moves up by one to 10–28. Second, the
		/// single-id rows become 29–34. Third, a preschool row 39 (IsRow39) sits between support
		/// staff at 38 and service staff at 40. Here the flags IsRow36 and IsRow37 match their row
		/// numbers. As in Table38, row 08 is built from the end rows 9 and 28 of its labelled
		/// range, and row 02 from 3 and 6. The total 01 adds 02, 07, 38 and 40, so the subset rows
		/// 36, 37 and 39 stay out of it.
		/// </summary>
		public static KeyValuePair<string[], AbstractRik83LineCalc[]> Table40 = new KeyValuePair<string[], AbstractRik83LineCalc[]>(
			new string[] { "Всего работников учреждения\r\n(сумма строк 02, 07, 38, 40)",
			"в том числе\r\n   руководящие работники\r\n   (сумма строк 03-06)",
			"   в том числе\r\n      директор",
			"     заместители директора",
			"     главный бухгалтер",
			"     другие руководящие\r\n     работники",
			"   педагогические работники\r\n   (сумма строк 08, 29-35)",
		    "   в том числе:\r\n     учителя (сумма строк 09-28)",
			"     в том числе:\r\n       1-3 (4) и\r\n       подготовительных классов",
			"       русского языка и\r\n       литературы",
			"       нерусского языка и\r\n       литературы",
			"       истории, права,\r\n       обществознания,\r\n       экономики",
			"       математики",
			"       информатики",
			"       физики",
			"       химии",
			"       географии",
			"       биологии",
			"       английского языка",
			"       немецкого языка",
			"       французского языка",
			"       других иностранных\r\n       языков",
			"       музыки и пения",
			"       изобразительного\r\n       искусства, черчения",
			"       основ безопасности\r\n       жизнедеятельности",
			"       физической культуры",
			"       трудового обучения",
			"       прочих предметов",
		    "     учителя-логопеды",
			"     мастера производственного\r\n     обучения",
			"     педагоги-психологи",
			"     социальные педагоги",
			"     воспитатели",
			"     тьютеры",
			"     другие педагогические\r\n     работники",
			"   из них (из стр. 07):\r\n     педагогический персонал,\r\n     работающий в специальных\r\n     (коррекционных) классах\r\n     для детей с ограниченными\r\n     возможностями здоровья",
            "   из них (из стр. 07):\r\n     педагогический персонал,\r\n     получающий надбавки за\r\n     работу с детьми с ограни-\r\n     ченными возможностями\r\n     здоровья, обучающимися в\r\n     обычных классах",
			"   учебно-вспомогательный\r\n   персонал",
			"   из них (из стр. 07 и 38):\r\n     педагогический и учебно-\r\n     вспомогательный персонал,\r\n     работающий с\r\n     дошкольными группами",
			"   обслуживающий персонал" },
		new AbstractRik83LineCalc[] {
			// 03
            new Rik83LineCalc(3, w => w.Job.JobGroup == JobGroupType.Director) { NeedVacancy = true },
			// 04
            new Rik83LineCalc(4, w => Job.InnerIdValue.ZamiDirectora.Contains(w.Job.Id)) { NeedVacancy = true },
			// 05
            new Rik83LineCalc(5, w => w.Job.Id == 43) { NeedVacancy = true },
			// 06
            new Rik83LineCalc(6, w => w.Job.JobGroup == JobGroupType.Rukovoditel) { NeedVacancy = true },
			// 36
            new Rik83LineCalc(36, w => w.Job.JobGroup == JobGroupType.Uchitel && w.IsRow36) { KeepCounted = true },
			// 37
            new Rik83LineCalc(37, w => w.Job.JobGroup == JobGroupType.Uchitel && w.IsRow37) { KeepCounted = true },
			// 39
            new Rik83LineCalc(39, w => (w.Job.JobGroup == JobGroupType.UchVspo || w.Job.JobGroup == JobGroupType.Uchitel) && w.IsRow39) { KeepCounted = true },
			// 08-28 - учителя
			// 29
			new Rik83LineCalc(29, w => w.Job.Id == 13) /*Учитель (лог)*/,
			// 30
			new Rik83LineCalc(30, w => w.Job.Id == 17) /*Мастер п/о*/,
			// 31
			new Rik83LineCalc(31, w => w.Job.Id == 27) /*Педагог-психолог*/,
			// 32
			new Rik83LineCalc(32, w => w.Job.Id == 26) /*Социальный педагог*/,
			// 33 
            new Rik83LineCalc(33, w => Job.InnerIdValue.Vospitateli.Contains(w.Job.Id)) /*Воспитатель*/,
			// 34
            new Rik83LineCalc(34, w => w.Job.Id == 150) /*Тьютор*/,

			// 09
            new Rik83LineCalc(9, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.nachalnye_klassy),
			// 10
            new Rik83LineCalc(10, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.rus_yaz_lit),
			// 11
            new Rik83LineCalc(11, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.nerus_yaz_lit),
			// 12
            new Rik83LineCalc(12, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.istoria),
			// 13
            new Rik83LineCalc(13, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.matematika),
			// 14
            new Rik83LineCalc(14, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.informatika),
			// 15
            new Rik83LineCalc(15, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.fizika),
			// 16
            new Rik83LineCalc(16, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.chimia),
			// 17
            new Rik83LineCalc(17, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.geografia),
			// 18
            new Rik83LineCalc(18, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.biologia),
			// 19
            new Rik83LineCalc(19, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.angl_yaz),
			// 20
            new Rik83LineCalc(20, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.german_yaz),
			// 21
            new Rik83LineCalc(21, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.franz_yaz),
			// 22
            new Rik83LineCalc(22, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.inostrannye_yazyki),
			// 23
            new Rik83LineCalc(23, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.muzyka_i_peniye),
			// 24
            new Rik83LineCalc(24, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.izo_i_cherchenie),
			// 25
            new Rik83LineCalc(25, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.obzh),
			// 26
            new Rik83LineCalc(26, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.ploskopsh),
			// 27
            new Rik83LineCalc(27, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.trudovoe_obuchenie),
			// 28
            new Rik83LineCalc(28, w => w.Job.JobGroup == JobGroupType.Uchitel, t => t != null && t.Value == Rik83SubjectType.prochie),

			// конец учителей

			// 35
            new Rik83LineCalc(35, w => w.Job.JobGroup == JobGroupType.Uchitel),
			// 38 - УВС
            new Rik83LineCalc(38, w => w.Job.JobGroup == JobGroupType.UchVspo) { NeedVacancy = true },
			// 40 - Обслуживающий
            new Rik83LineCalc(40, w => w.Job.JobGroup == JobGroupType.Obslugivanie) { NeedVacancy = true },

			// 08
            new Rik83SumLineCalc(8, 9, 28),
			// 07
            new Rik83SumLineCalc(7, 8, 29, 30, 31, 32, 33, 34, 35),
			// 02
            new Rik83SumLineCalc(2, 3, 6) { NeedVacancy = true },
			// 01
			new Rik83SumLineCalc(1, 2, 7, 38, 40) { NeedVacancy = true }
	    }
	);
    }
}
