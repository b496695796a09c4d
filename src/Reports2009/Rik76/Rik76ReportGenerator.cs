/*
 * Builds the Rik76 statistical report for a list of Ou entries, a study year and a report date,
 * and also merges several finished reports into one. DoGenerate calls GetContext once, which drops
 * evening Ou entries, groups the rest by status on the date, splits them into city and village and
 * into main entries and filials, and looks up the previous study year. Every table and section
 * method then reads that shared Rik76OuData and queries the NHibernate session for counts of
 * classes, students, orders and exam statistics, or for sums of stored OuProperty values. Most
 * rows come from small row helpers that take an Ou filter or a counting delegate and apply it to
 * each city and village group. Total rows are built from rows already in the list, selected by
 * RowNum. Razdel423 is filled last because it copies numbers out of Table12.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.Rik76;
using Contracts.Filter.Dictionaries;
using Contracts.Service.Reports2009.Rik76;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Dao.Linq;
using DB.Objects;
using NHibernate;
using NHibernate.Linq;

namespace DB.Reports2009.Rik76
{
    public partial class Rik76ReportGenerator : Report2009Generator
    {
        #region Зависимости

        /// <summary>
        /// Used only by IsFilial: an Ou is treated as a filial when GetForOu returns a record for
        /// its Id. The setter is injected from outside and must be set before generation, because
        /// GetContext calls IsFilial for open Ou entries.
        /// </summary>
        public IFilialInfoDao FilialInfoDao { private get; set; }
        /// <summary>
        /// GetContext calls GetStatus(ou, date) once per Ou and groups the Ou list by the returned
        /// status string. Only the groups "Открыто" and "Закрыто на кап. ремонт" are read later.
        /// </summary>
        public IOuStatusDao OuStatusDao { private get; set; }
        /// <summary>
        /// Read only by HasContiniousGroups, which fetches the ContinuousGroup property of a single
        /// Ou for a study year.
        /// </summary>
        public IOuPropertyDao OuPropertyDao { private get; set; }

        #endregion

        /// <summary>
        /// Builds the context once and then fills each section in object-initializer order. Every
        /// getter receives the same ctx, so all sections agree on which Ou entries are city,
        /// village, filial, under repair or closed, and on the previous year. The date is the
        /// snapshot moment for counts of enrolled students and classes. The year selects stored
        /// properties, study plans and the previous year.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year, DateTime date)
        {
            // Runs several queries, including one status lookup per Ou and filial lookups.
            // Computing it once and passing it down keeps those lookups from being repeated for
            // every section.
            var ctx = GetContext(ouList, year, date);
            var report = new DtoRik76Report
                             {
                                 ThisYear = year.ToDto(),
                                 Table11 = GetTable1(ctx, year),
                                 Table12 = GetTable2(ctx, year, date),
                                 Table12Bottom = GetTable2Bottom(ctx, date),
                                 Table13 = GetTable3(ctx, year),
                                 Razdel2 = GetRazdel2(ctx, date, year),
                                 Razdel3 = GetRazdel3(ctx),
                                 Razdel4 = GetRazdel4(ctx, year, date),
                                 Razdel422 = GetRazdel422(ctx, date),
                                 Razdel5 = GetRazdel5(ctx, year, date),
                                 Razdel516 = GetRazdel516(ctx, year, date),
                                 Razdel7 = GetRazdel7(ctx, year),
                                 Razdel8 = GetRazdel8(ctx),
                                 Razdel9 = GetRazdel9(ctx, year),
                                 Razdel10 = GetRazdel10(ctx, year)
                             };
            // Razdel423 reads rows 02 and 04 of report.Table12. The initializer cannot refer to
            // the object it is building, so this assignment must come after it, once Table12 has
            // been filled.
            report.Razdel423 = GetRazdel423(ctx, date, report.Table12);
            return report;
        }

        /// <summary>
        /// Single-value row 22: the number of students, enrolled on the date, in classes marked
        /// Compensatory, taken over the filtered Ou set. The NotCorrectionDayForm extension is
        /// applied before counting, so only rows passing that extension are counted.
        /// </summary>
        private Rik76OneValueData GetRazdel422(Rik76OuData ctx, DateTime date)
        {
            // Keeps the Ou entries flagged IsYoung, common or internat (IsCommonOrInternat), cadet
            // or summer internat. The same four-part filter appears in GetRow, GetRazdel423,
            // GetRazdel4Row and row 26 of the bottom table. ToList fixes the set before it is
            // passed to InOus.
            var ous = ctx.AllNotReconOus.Where(ou => ou.IsYoung || IsCommonOrInternat(ou) || ou.IsCadetSchool || ou.IsSummerInternat).ToList();
            var report = new Rik76OneValueData
                             {
                                 Text = "Численность детей, занимающихся в классах компенсирующего обучения (из гр.12 стр.21)",
                                 RowNum = "22",
                                 Itogo = session.
                                     Linq<StudentInClass>().
                                     OnDate(date).
                                     InOus(ous).
                                     NotCorrectionDayForm().
                                     Count(sic => sic.SchoolClass.Compensatory)
                             };
            return report;
        }

        /// <summary>
        /// Single-value row 16: students aged 16 and over on a birth-date cutoff. Every student of
        /// an Ou flagged IsCorrectionSchool is counted, but in other Ou entries only those whose
        /// class has a CorrectionType. Because the two Ou sets are complements of each other, no
        /// student is counted twice.
        /// </summary>
        private Rik76OneValueData GetRazdel516(Rik76OuData ctx, StudyYear year, DateTime date)
        {
            // The cutoff is January 1 of YearNumber - 15. For YearNumber 2009 it is 1994-01-01, so
            // only students born in 1993 or earlier pass the strict "less than" test.
            var age16 = new DateTime(year.YearNumber - 15, 1, 1);
            // Both sets are deferred Where sequences over AllNotReconOus. They are enumerated only
            // when InOus consumes them.
            var correctionOus = ctx.AllNotReconOus.Where(ou => ou.IsCorrectionSchool);
            var noCorrectionOus = ctx.AllNotReconOus.Where(ou => !ou.IsCorrectionSchool);
            // The base query is not executed here. It is composed twice below, once per Ou set,
            // and each composition runs its own count query.
            var older16 = session.Linq<StudentInClass>().OnDate(date).Where(sic => sic.Student.Person.BirthDate < age16);

            var report = new Rik76OneValueData
                             {
                                 Text = "Численность обучающихся в специальных (коррекционных) образовательных учреждениях и классах для детей с ограниченными возможностями здоровья в возрасте 16 лет и старше",
                                 RowNum = "16",
                                 Itogo = older16.InOus(correctionOus).Count() +
                                         older16.InOus(noCorrectionOus).Count(
                                             sic => sic.SchoolClass.CorrectionType != null)
                             };
            return report;
        }

        /// <summary>
        /// Section 10: twelve rows in pairs. Each odd row is a number of circles and each even row
        /// the number of students in them, all read from stored OuProperty values via
        /// GetRazdel10Row. Rows 13 and 14 then total the odd and even rows by RowNum, and row 15 is
        /// read from its own property after both totals.
        /// </summary>
        private List<Rik76Razdel10Data> GetRazdel10(Rik76OuData ctx, StudyYear year)
        {
            var report = new List<Rik76Razdel10Data>
                             {
                                 GetRazdel10Row("Число технических кружков", "01", OuPropertyType.CircleNumberTech, ctx, year),
                                 GetRazdel10Row("\tв них обучающихся", "02", OuPropertyType.CircleNumberStudentsTech, ctx, year),

                                 GetRazdel10Row("Число эколого-биологических кружков", "03", OuPropertyType.CircleNumberBiology, ctx, year),
                                 GetRazdel10Row("\tв них обучающихся", "04", OuPropertyType.CircleNumberStudentsBiology, ctx, year),

                                 GetRazdel10Row("Число туристско-краеведческих кружков", "05", OuPropertyType.CircleNumberTourist, ctx, year),
                                 GetRazdel10Row("\tв них обучающихся", "06", OuPropertyType.CircleNumberStudentsTourist, ctx, year),

                                 GetRazdel10Row("Число спортивных кружков", "07", OuPropertyType.CircleNumberSport, ctx, year),
                                 GetRazdel10Row("\tв них обучающихся", "08", OuPropertyType.CircleNumberStudentsSport, ctx, year),

                                 GetRazdel10Row("Число кружков художественного творчества", "09", OuPropertyType.CircleNumberArt, ctx, year),
                                 GetRazdel10Row("\tв них обучающихся", "10", OuPropertyType.CircleNumberStudentsArt, ctx, year),

                                 GetRazdel10Row("Число других кружков", "11", OuPropertyType.CircleNumberOther, ctx, year),
                                 GetRazdel10Row("\tв них обучающихся", "12", OuPropertyType.CircleNumberStudentsOther, ctx, year),

                             };
            // Row 13 sums rows 01, 03, 05, 07, 09 and 11 selected by RowNum, so reordering the
            // list does not change it. Adding a new odd row needs its number added to this array.
            // The sum is computed before Add runs, so the list is not changed while it is being
            // read.
            report.Add(Rik76Razdel10Data.Sum("Всего кружков \r\n(сумма строк 01, 03, 05, 07, 09, 11)", "13",
                                report.Where(
                                    d => new[] { "01", "03", "05", "07", "09", "11" }.Contains(d.RowNum))));
            // Row 14 sums the even rows 02 to 12 in the same way. Row 13 is already in the list
            // but is left out by the RowNum filter.
            report.Add(Rik76Razdel10Data.Sum("\tв них всего обучающихся\r\n\t(сумма строк 02, 04, 06, 08, 10, 12)", "14",
                                report.Where(
                                    d =>
                                    new[] { "02", "04", "06", "08", "10", "12" }.Contains(
                                        d.RowNum))));
            // Row 15 is appended after both totals and its number is in neither array, so it stays
            // out of rows 13 and 14.
            report.Add(GetRazdel10Row("\t\tиз них (из стр.14) занимаются в 2 и более кружках", "15", OuPropertyType.CircleStudents2More, ctx, year));
            return report;
        }

        /// <summary>
        /// Fills one section-10 row with four sums of parsed OuData strings for the given year.
        /// CityAll and VillageAll read the given property type. CityPay and VillagePay read the
        /// enum value one greater, so each property type passed in must be followed directly by its
        /// paid counterpart in OuPropertyType. For example, CircleNumberTech gives the all-column
        /// and CircleNumberTech + 1 gives the paid column.
        /// </summary>
        private Rik76Razdel10Data GetRazdel10Row(string text, string rowNum, OuPropertyType ouPropertyType, Rik76OuData ctx, StudyYear year)
        {
            // City main entries and city filials are merged here with Union, which drops repeats,
            // so a filial counts in the city columns together with the main Ou entries. The
            // village line does the same.
            var cityOus = ctx.CityOus.Union(ctx.CityFilials);
            var villageOus = ctx.VillageOus.Union(ctx.VillageFilials);
            var query = session.Linq<OuProperty>().ByStudyYear(year).Where(p => p.OuPropertyType == ouPropertyType);
            // Enum arithmetic: the property type's underlying value plus one, converted back to
            // OuPropertyType for the comparison.
            var query2 = session.Linq<OuProperty>().ByStudyYear(year).Where(p => p.OuPropertyType == ouPropertyType + 1);
            // Each column runs its own query, restricted by ByOus, and pulls the OuData strings
            // into memory with ToList. Rik76Ext.GetDataAsInt then converts each string in memory
            // and the results are summed, so parsing never happens inside the database query.
            var report = new Rik76Razdel10Data
                             {
                                 Text = text,
                                 RowNum = rowNum,
                                 CityAll = query.ByOus(cityOus).Select(p => p.OuData).ToList().
                                                    Sum(
                                                        (s) =>
                                                        {
                                                            return Rik76Ext.
                                                                GetDataAsInt(s);
                                                        }),
                                 CityPay = query2.ByOus(cityOus).Select(p => p.OuData).ToList().Sum(
                                     (s) => Rik76Ext.GetDataAsInt(s)),
                                 VillageAll = query.ByOus(villageOus).Select(p => p.OuData).ToList().Sum(
                                     (s) => Rik76Ext.GetDataAsInt(s)),
                                 VillagePay = query2.ByOus(villageOus).Select(p => p.OuData).ToList().Sum(
                                     (s) => Rik76Ext.GetDataAsInt(s)),
                             };
            return report;
        }

        /// <summary>
        /// Section 9: two rows read from OuProperty values of AllNotReconOus for the year, both
        /// filtered on the numeric property code held in getValue1. Row 01 counts the entries with
        /// data; row 02 adds their values.
        /// </summary>
        private List<Rik76OneValueData> GetRazdel9(Rik76OuData ctx, StudyYear year)
        {
            // Shared base query. Each row below adds its own filter and runs separately.
            var properties = session.Linq<OuProperty>().ByOus(ctx.AllNotReconOus).ByStudyYear(year);
            var report = new List<Rik76OneValueData>();
            // Compared against the OuPropertyType cast to int, so the match is on the stored
            // numeric code rather than on a named enum member.
            const int getValue1 = 3003;
            // Row 01 counts properties whose data is non-empty and whose parsed value is not zero.
            // Null or empty strings are dropped before GetDataAsInt is called.
            report.Add(new Rik76OneValueData
                           {
                               Text = "Число образовательных учреждений, предоставляющих платные дополнительные образовательные услуги - всего (ед)",
                               RowNum = "01",
                               Itogo = properties.Where(p => ((int)p.OuPropertyType) == getValue1).Select(p => p.OuData).ToList().Where(
                                   p => !string.IsNullOrEmpty(p) && Rik76Ext.GetDataAsInt(p) != 0).Count()
                           });

            // Row 02 adds the parsed values of all non-empty data strings for the same property
            // code. Entries parsing to zero add nothing.
            report.Add(new Rik76OneValueData
                           {
                               Text = "Численность обучающихся, пользующихся платными дополнительными образовательными услугами (чел)",
                               RowNum = "02",
                               Itogo = properties.Where(p => ((int)p.OuPropertyType) == getValue1).Select(p => p.OuData).ToList().Where(
                                    s => !string.IsNullOrEmpty(s)).Sum(
                                        data => Rik76Ext.GetDataAsInt(data))
                           });
            return report;
        }

        /// <summary>
        /// Section 8 works only on the Ou objects already in memory, with no session query, which
        /// is why it can be static. SelfGovernment counts Ou entries whose Passport.ControlForms
        /// dictionary has the SelfGovernment key. PopSovet counts those with Passport.HasPopSovet
        /// set.
        /// </summary>
        private static Rik76Razdel8Data GetRazdel8(Rik76OuData ctx)
        {
            var report = new Rik76Razdel8Data
                             {
                                 SelfGovernment = ctx.AllNotReconOus.Where(ou => ou.Passport.ControlForms.ContainsKey(SelfGovernmentType.SelfGovernment)).Count(),
                                 PopSovet = ctx.AllNotReconOus.Where(ou => ou.Passport.HasPopSovet).Count()
                             };
            return report;
        }

        /// <summary>
        /// Section 7: six rows read from OuProperty values for the year, over open main entries and
        /// filials in both city and village. Each numeric constant below feeds exactly one row.
        /// Rows 01 and 04 count properties whose data is not the string "нет". The other four rows
        /// add up parsed non-empty values.
        /// </summary>
        private List<Rik76OneValueData> GetRazdel7(Rik76OuData ctx, StudyYear year)
        {
            // Union over the four open groups. Entries under repair and closed entries are not
            // included.
            var ous = ctx.CityFilials.Union(ctx.CityOus).Union(ctx.VillageFilials).Union(ctx.VillageOus);
            var properties = session.Linq<OuProperty>().ByOus(ous).ByStudyYear(year);

            var report = new List<Rik76OneValueData>();
            // These property codes are matched against the int value of OuPropertyType. They are
            // paired with rows as follows: osh1HN→01, osh1KO→02, osh2HN→03, osh3HN→04, osh3KO→05,
            // osh2KO→06.
            const int osh1HN = 3034;
            const int osh1KO = 3035;
            const int osh2HN = 3036;
            const int osh2KO = 3117;
            const int osh3HN = 3115;
            const int osh3KO = 3116;

            // Counted directly in the database query: every property of code osh1HN whose OuData
            // differs from "нет" adds one.
            report.Add(new Rik76OneValueData
                           {
                               Text = "Число образовательных учреждений, имеющих собственный логопедический пункт (ед)",
                               RowNum = "01",
                               Itogo = properties.Where(p => ((int)p.OuPropertyType) == osh1HN).Where(p => p.OuData != "нет").Count()
                           });

            // The data strings are fetched with ToList and then parsed and added in memory,
            // skipping null or empty values. Rows 03, 05 and 06 follow the same pattern with their
            // own codes.
            report.Add(new Rik76OneValueData
                           {
                               Text = "Численность обучающихся, занимающихся в собственных логопедических пунктах (чел)",
                               RowNum = "02",
                               Itogo = properties.Where(p => ((int)p.OuPropertyType) == osh1KO).Select(p => p.OuData).ToList().Where(
                                    s => !string.IsNullOrEmpty(s)).Sum(
                                        data => Rik76Ext.GetDataAsInt(data))
                           });

            report.Add(new Rik76OneValueData
                           {
                               Text = "Численность обучающихся, посещающих логопедические пункты, организованные в других образовательных учреждениях (чел)",
                               RowNum = "03",
                               Itogo = properties.Where(p => ((int)p.OuPropertyType) == osh2HN).Select(p => p.OuData).ToList().Where(
                                   s => !string.IsNullOrEmpty(s)).Sum(
                                       data => Rik76Ext.GetDataAsInt(data))
                           });

            // Same rule as row 01, applied to code osh3HN.
            report.Add(new Rik76OneValueData
                           {
                               Text = "Число образовательных учреждений, имеющих собственный логопедический кабинет (ед)",
                               RowNum = "04",
                               Itogo = properties.Where(p => ((int)p.OuPropertyType) == osh3HN).Where(p => p.OuData != "нет").Count()
                           });

            report.Add(new Rik76OneValueData
                           {
                               Text = "Численность обучающихся, занимающихся в собственных логопедических кабинетах (чел)",
                               RowNum = "05",
                               Itogo = properties.Where(p => ((int)p.OuPropertyType) == osh3KO).Select(p => p.OuData).ToList().Where(
                                    s => !string.IsNullOrEmpty(s)).Sum(
                                        data => Rik76Ext.GetDataAsInt(data))
                           });

            // Row 06 uses osh2KO, whose value is declared out of sequence among the constants
            // above.
            report.Add(new Rik76OneValueData
                           {
                               Text = "Численность обучающихся, посещающих логопедические кабинеты, организованные в других образовательных учреждениях (чел)",
                               RowNum = "06",
                               Itogo = properties.Where(p => ((int)p.OuPropertyType) == osh2KO).Select(p => p.OuData).ToList().Where(
                                   s => !string.IsNullOrEmpty(s)).Sum(
                                       data => Rik76Ext.GetDataAsInt(data))
                           });

            return report;
        }

        /// <summary>
        /// Section 5: one row per age from 5 to 18, built by GetRow for rows 01 to 14, and then row
        /// 15 as their total. Age 5 (row 01) and age 18 (row 14) are open-ended buckets, so every
        /// birth year falls into exactly one row.
        /// </summary>
        private List<Rik76Razdel5Data> GetRazdel5(Rik76OuData ctx, StudyYear year, DateTime date)
        {
            var report = new List<Rik76Razdel5Data>
                             {
                                 GetRow("01", 5, ctx, year, date), GetRow("02", 6, ctx, year, date),
                                 GetRow("03", 7, ctx, year, date), GetRow("04", 8, ctx, year, date),
                                 GetRow("05", 9, ctx, year, date), GetRow("06", 10, ctx, year, date),
                                 GetRow("07", 11, ctx, year, date), GetRow("08", 12, ctx, year, date),
                                 GetRow("09", 13, ctx, year, date), GetRow("10", 14, ctx, year, date),
                                 GetRow("11", 15, ctx, year, date), GetRow("12", 16, ctx, year, date),
                                 GetRow("13", 17, ctx, year, date), GetRow("14", 18, ctx, year, date)
                             };
            // The list passed in holds only rows 01 to 14 at this point. The total is computed
            // before it is appended, so it does not count itself.
            report.Add(Rik76Razdel5Data.Sum("Итого \r\n(сумма строк 01-14)", "15", report));
            return report;
        }

        /// <summary>
        /// Counts students enrolled on the date whose birth date lies in the calendar year
        /// YearNumber - years. Students are split into city and village and into all and girls.
        /// HighClassesCount counts those in class types 10 to 12 across both groups. Example:
        /// YearNumber 2009 and years 7 give studentYear 2002, so the range runs from 2002-01-01 to
        /// 2002-12-31 23:59:59 and the labels are "7 лет" and "2002 г.".
        /// </summary>
        private Rik76Razdel5Data GetRow(string rowNum, int years, Rik76OuData ctx, StudyYear year, DateTime date)
        {
            var studentYear = year.YearNumber - years;
            // For years 18 the lower bound is DateTime.MinValue, so every older student falls into
            // the last row. With YearNumber 2009 that is anyone born up to the end of 1991.
            var yearBegin = years == 18 ? DateTime.MinValue : new DateTime(studentYear, 1, 1);
            // For years 5 the upper bound is DateTime.MaxValue, so every younger student falls
            // into the first row. With YearNumber 2009 that is anyone born from 2004 on.
            var yearEnd = years == 5 ? DateTime.MaxValue : new DateTime(studentYear, 12, 31, 23, 59, 59);
            Func<Ou, bool> filter =
                ou => ou.IsYoung || IsCommonOrInternat(ou) || ou.IsCadetSchool || ou.IsSummerInternat;
            // The filter is applied after city main entries and city filials are merged, so
            // filials are counted in the city columns.
            var cityOus = ctx.CityOus.Union(ctx.CityFilials).Where(filter).ToList();
            var villageOus = ctx.VillageOus.Union(ctx.VillageFilials).Where(filter).ToList();
            // A deferred query: date snapshot, the NotCorrectionDayForm restriction, then the
            // birth-date range. Each property below composes it with InOus and runs its own count.
            var students = session.Linq<StudentInClass>().OnDate(date).NotCorrectionDayForm().Where(sio => sio.Student.Person.BirthDate >= yearBegin && sio.Student.Person.BirthDate <= yearEnd);
            // Girls are the Sex.Female subset of the same query, so CityGirls can never exceed
            // CityStudents.
            var students2 = students.Where(sio => sio.Student.Person.Sex == Sex.Female);
            var report = new Rik76Razdel5Data
                                  {
                                      Years = years,
                                      RowNum = rowNum,
                                      Text = years == 18 ? String.Format("{0} лет и \r\nстарше", years) : String.Format("{0} лет", years),
                                      BirthYear = years == 18 ? String.Format("{0} г. \r\nи ранее", studentYear) : String.Format("{0} г.", studentYear),
                                      CityStudents = students.InOus(cityOus).Count(),
                                      CityGirls = students2.InOus(cityOus).Count(),
                                      VillageStudents = students.InOus(villageOus).Count(),
                                      VillageGirls = students2.InOus(villageOus).Count(),
                                      HighClassesCount = students.InOus(villageOus.Union(cityOus)).
                                          ByClassType(ClassType._10, ClassType._12).Count()
                                  };
            return report;
        }

        /// <summary>
        /// Row 23: students of classes 1 to 4 (and preparatory). The Young columns are copied from
        /// the already computed Table12, as the sum of rows 02 and 04 for each of OuCity and
        /// OuVillage. The Basic and Full columns are counted from enrolled students in Ou entries
        /// that pass IsBasicSchool or IsFullSchool.
        /// </summary>
        private Rik76Razdel423Data GetRazdel423(Rik76OuData ctx, DateTime date, IEnumerable<Rik76Table12Data> table12)
        {
            Func<Ou, bool> filter =
                ou => ou.IsYoung || IsCommonOrInternat(ou) || ou.IsCadetSchool || ou.IsSummerInternat;
            var cityOus = ctx.CityOus.Union(ctx.CityFilials).Where(filter).ToList();
            var villageOus = ctx.VillageOus.Union(ctx.VillageFilials).Where(filter).ToList();
            // ByClassType with two bounds is used here as the class-type range from _1 to _4. The
            // same date and NotCorrectionDayForm restrictions as section 5 apply.
            var students = session.Linq<StudentInClass>().OnDate(date).NotCorrectionDayForm().ByClassType(ClassType._1, ClassType._4);

            var report = new Rik76Razdel423Data
                             {
                                 RowNum = "23",
                                 Text = "Численность обучающихся 1-3 (4) и подготовительных классов",
                                 CityYoung = table12.
                                     Where(
                                         data =>
                                         new[] { "02", "04" }.Contains(data.RowNum)).Sum(
                                             data => data.OuCity),
                                 CityBasic = students.InOus(cityOus.Where(ou => ou.IsBasicSchool())).Count(),
                                 CityFull = students.InOus(cityOus.Where(ou => ou.IsFullSchool())).Count(),
                                 VillageYoung = table12.
                                     Where(
                                         data =>
                                         new[] { "02", "04" }.Contains(data.RowNum)).Sum(
                                             data => data.OuVillage),
                                 VillageBasic =
                                     students.InOus(villageOus.Where(ou => ou.IsBasicSchool())).Count(),
                                 VillageFull =
                                     students.InOus(villageOus.Where(ou => ou.IsFullSchool())).Count(),
                             };

            return report;
        }

        /// <summary>
        /// Looks up the StudyYear whose YearNumber is one less than the given year. When no such
        /// row exists, UniqueResult gives null.
        /// </summary>
        private StudyYear FindPreviousYear(StudyYear year)
        {
            return session.CreateQuery("from StudyYear y where y.YearNumber = :prev").SetParameter("prev", year.YearNumber - 1).UniqueResult<StudyYear>();
        }

        /// <summary>
        /// Section 4, one row per class type. Rows 02, 05 and 07 are heading rows that hold only
        /// text and a row number. Row 10 totals everything added before it (rows 01 to 09, headings
        /// included). Rows 16 and 20 total their class bands by RowNum, and row 21 totals rows 10,
        /// 16 and 20. Every computed row uses ctx.PreviousYear for the repeat-year count and a
        /// Qualification property type for the entered column.
        /// </summary>
        private List<Rik76Razdel4Data> GetRazdel4(Rik76OuData ctx, StudyYear year, DateTime date)
        {
            var report = new List<Rik76Razdel4Data>();
            report.Add(GetRazdel4Row("Подготовительный класс", "01", year, ctx, null, date, ClassType.Preschool, ctx.PreviousYear, OuPropertyType.Qualification1q));
            // Heading row: no counts are set, so its numeric fields keep their defaults.
            report.Add(new Rik76Razdel4Data { Text = "1 класс", RowNum = "02" });
            report.Add(GetRazdel4Row("1 класс", "03", year, ctx, null, date, ClassType._1, ctx.PreviousYear, OuPropertyType.Qualification1f));
            // The filter ou => false leaves both Ou lists empty. Every guarded block in
            // GetRazdel4Row is then skipped, and this row keeps only its text and number.
            report.Add(GetRazdel4Row("1 класс, организованный в дошкольных учреждениях", "04", year, ctx, ou => false, date, ClassType._1, ctx.PreviousYear, OuPropertyType.Qualification1f));

            report.Add(new Rik76Razdel4Data { Text = "2 класс", RowNum = "05" });
            report.Add(GetRazdel4Row("2 класс", "06", year, ctx, null, date, ClassType._2, ctx.PreviousYear, OuPropertyType.Qualification2));

            report.Add(new Rik76Razdel4Data { Text = "3 класс", RowNum = "07" });
            report.Add(GetRazdel4Row("3 класс", "08", year, ctx, null, date, ClassType._3, ctx.PreviousYear, OuPropertyType.Qualification3));

            report.Add(GetRazdel4Row("4 класс", "09", year, ctx, null, date, ClassType._4, ctx.PreviousYear, OuPropertyType.Qualification4));

            // Passes the whole list as it stands, which at this point is rows 01 to 09. Rows added
            // later are not part of row 10.
            report.Add(Rik76Razdel4Data.Sum("Итого 1-3 (4) классы (сумма стр. 01-09)", "10", report));

            report.Add(GetRazdel4Row("5 класс", "11", year, ctx, null, date, ClassType._5, ctx.PreviousYear, OuPropertyType.Qualification5));
            report.Add(GetRazdel4Row("6 класс", "12", year, ctx, null, date, ClassType._6, ctx.PreviousYear, OuPropertyType.Qualification6));
            report.Add(GetRazdel4Row("7 класс", "13", year, ctx, null, date, ClassType._7, ctx.PreviousYear, OuPropertyType.Qualification7));
            report.Add(GetRazdel4Row("8 класс", "14", year, ctx, null, date, ClassType._8, ctx.PreviousYear, OuPropertyType.Qualification8));
            report.Add(GetRazdel4Row("9 класс", "15", year, ctx, null, date, ClassType._9, ctx.PreviousYear, OuPropertyType.Qualification9));

            // Selected by RowNum, so row 10 and the earlier rows are left out even though they are
            // in the list.
            report.Add(Rik76Razdel4Data.Sum("Итого 5-9 классы (сумма стр.11-15)", "16",
                                report.Where(
                                    data =>
                                    new[] { "11", "12", "13", "14", "15" }.Contains(
                                        data.RowNum))));

            report.Add(GetRazdel4Row("10 класс", "17", year, ctx, null, date, ClassType._10, ctx.PreviousYear, OuPropertyType.Qualification10));
            report.Add(GetRazdel4Row("11 класс", "18", year, ctx, null, date, ClassType._11, ctx.PreviousYear, OuPropertyType.Qualification11));
            report.Add(GetRazdel4Row("12 класс", "19", year, ctx, null, date, ClassType._12, ctx.PreviousYear, OuPropertyType.Qualification12));

            report.Add(Rik76Razdel4Data.Sum("Итого 10-12 классы (сумма стр. 17-19)", "20",
                                report.Where(
                                    data =>
                                    new[] { "17", "18", "19" }.Contains(
                                        data.RowNum))));

            // The grand total is built from the three band totals and not from the class rows, so
            // each class is counted once.
            report.Add(Rik76Razdel4Data.Sum("Всего по учреждениям (сумма стр. 10,16, 20)", "21",
                                report.Where(
                                    data =>
                                    new[] { "10", "16", "20" }.Contains(
                                        data.RowNum))));

            return report;
        }

        /// <summary>
        /// Fills one section-4 row. For the city and village groups it counts classes and students
        /// of the class type on the date, students kept for a repeat year, and the sum of the
        /// Qualification property for the current year. It then counts girls over both groups
        /// together. Each group is queried only when its list is non-empty; otherwise its fields
        /// keep their defaults.
        /// </summary>
        private Rik76Razdel4Data GetRazdel4Row(string text, string rowNum, StudyYear year, Rik76OuData ctx,
                                               Func<Ou, bool> ouFunc, DateTime date, ClassType classType, StudyYear previousYear, OuPropertyType osh1PropertyType)
        {
            // The same four-part Ou filter used in sections 4.22, 4.23 and 5. ouFunc is applied on
            // top of it.
            Func<Ou, bool> beginFilter = ou => ou.IsYoung || IsCommonOrInternat(ou) || ou.IsCadetSchool || ou.IsSummerInternat;
            // A null ouFunc means no extra restriction.
            if (ouFunc == null)
            {
                ouFunc = ou => true;
            }
            // Filials are merged with the main entries before filtering, so the city and village
            // columns include filials.
            var cityOus = ctx.CityOus.Union(ctx.CityFilials).Where(beginFilter).Where(ouFunc).ToList();
            var villageOus = ctx.VillageOus.Union(ctx.VillageFilials).Where(beginFilter).Where(ouFunc).ToList();
            // query counts SchoolClass rows and query2 counts StudentInClass rows for the same
            // class type and date. Both are deferred and composed per group below.
            var query = session.Linq<SchoolClass>().NotCorrectionDayForm().OnDate(date).ByClassType(classType);
            var query2 = session.Linq<StudentInClass>().NotCorrectionDayForm().OnDate(date).ByClassType(classType);
            // Counts students kept for a repeat year by an order in the previous study
            // year who are still enrolled in one of the given schools on the report date. Both
            // class-range bounds are the same class type.
            var query3 = session.CreateQuery(@"select count(sic.Student.Id) from StudentInClass sic, StudentInOu sio
                            where 
                            sic.SchoolClass.StudyPlan.StudyYear.Id = :studyYearId and
                            sio.Student = sic.Student and
                            :currentDate between sio.Period.BeginDate and sio.Period.EndDate and 
                            sic.SchoolClass.ClassType>=:beginClass and
                            sic.SchoolClass.ClassType<=:endClass and
                            sic.OrderOut.OrderInfo.OrderType =:order and 
                            sic.SchoolClass.EducationFormType= 0 and
                            sic.SchoolClass.CorrectionType is null and
                            sio.Ou.Id in (:ous)").
                SetParameter("studyYearId", previousYear?.Id).
                SetParameter("beginClass", classType).
                SetParameter("currentDate", date).
                SetParameter("endClass", classType).
                SetParameter("order", OrderType.StudentOstavlenNaVtoroyGod);
            // Heading fields are set first. The numeric fields are filled only inside the guarded
            // blocks below.
            var report = new Rik76Razdel4Data { Text = text, RowNum = rowNum };
            // The guard skips the city queries when there is nothing to pass to InOus or to the
            // "in (:ous)" list.
            if (cityOus.Count > 0)
            {
                report.CityClasses = query.InOus(cityOus).Count();
                report.CityStudents = query2.InOus(cityOus).Count();
                // query3 is one IQuery object. SetParameterList rebinds "ous" before each
                // UniqueResult, so the village call further down replaces the city list rather
                // than adding to it. The long count is narrowed to int.
                report.CityStayAnotherYear =
                    (int)query3.SetParameterList("ous", cityOus.Select(ou => ou.Id).ToList()).UniqueResult<long>();
                // Entered reads the property type passed in for the current year (not the previous
                // one). It sums the parsed OuData of every such property belonging to a city Ou.
                report.CityEntered = session.Linq<OuProperty>().Where(p => ((int)p.OuPropertyType) == ((int)osh1PropertyType)).Where(
                    p => cityOus.Contains(p.Ou) && p.StudyYear == year).Select(p => p.OuData).ToList().Sum(
                        p => Rik76Ext.GetDataAsInt(p));
            }
            if (villageOus.Count > 0)
            {
                report.VillageClasses = query.InOus(villageOus).Count();
                report.VillageStudents = query2.InOus(villageOus).Count();
                report.VillageStayAnotherYear =
                    (int)query3.SetParameterList("ous", villageOus.Select(ou => ou.Id).ToList()).UniqueResult<long>();
                report.VillageEntered = session.Linq<OuProperty>().Where(p => ((int)p.OuPropertyType) == ((int)osh1PropertyType)).Where(
                    p => villageOus.Contains(p.Ou) && p.StudyYear == year).Select(p => p.OuData).ToList().Sum(
                        p => Rik76Ext.GetDataAsInt(p));
            }
            // Union of the two filtered lists. Girls is counted once across them, so it is not
            // split into city and village.
            var ous = cityOus.Union(villageOus).ToList();
            if (ous.Count > 0)
            {
                report.Girls =
                    query2.
                        InOus(ous).Count(sic => sic.Student.Person.Sex == Sex.Female);
            }
            return report;
        }

        #region 3-НД

        /// <summary>
        /// Section 3: outcomes of the previous study year. Each row passes GetRazdel3Row a delegate
        /// that turns a list of Ou entries into a count. Rows 01 to 10 bind class-type bounds
        /// ctFrom and ctTo on queries built for ctx.PreviousYear. Rows 11 to 14 count students on
        /// orders of a given type issued within the previous year's period. Rows 15 to 21 read
        /// EgeStatistic for the previous year. Rows 02 and 08 are fixed at zero.
        /// </summary>
        private List<Rik76Razdel23Data> GetRazdel3(Rik76OuData ctx)
        {
            var report = new List<Rik76Razdel23Data>();
            // Row 01 binds the range 0 to 4. Byte.Parse("0") and Byte.Parse("4") give the byte
            // values 0 and 4, the type these parameters are bound with. The HQL count is read as
            // long and cast to int.
            report.Add(GetRazdel3Row("1-3 (4) и подготовительные классы", "01", ctx, ous =>
                                                                                          {
                                                                                              return
                                                                                                  (int)
                                                                                                  GetQueryNextClass(
                                                                                                      ctx.PreviousYear).
                                                                                                      SetParameterList
                                                                                                      ("ous",
                                                                                                       ous.Select(
                                                                                                           ou => ou.Id).
                                                                                                           ToList()).
                                                                                                      SetParameter(
                                                                                                          "ctFrom",
                                                                                                          Byte.Parse(
                                                                                                              "0")).
                                                                                                      SetParameter(
                                                                                                          "ctTo",
                                                                                                          Byte.Parse(
                                                                                                              "4")).UniqueResult<
                                                                                                          long>();
                                                                                          }));
            // Row 02 is a constant row with zero in both columns. It does not go through
            // GetRazdel3Row.
            report.Add(new Rik76Razdel23Data
                           {
                               Text = "из них:\r\n\t3 класс (переведенные в 5 класс)",
                               RowNum = "02",
                               OuCity = 0,
                               OuVillage = 0
                           });

            // Row 03 binds a one-class range (3 to 3) on the same query builder as row 01.
            report.Add(GetRazdel3Row("\t3 класс (переведенные в 4 класс)", "03", ctx, ous =>
                                                                                          {
                                                                                              return
                                                                                                  (int)
                                                                                                  GetQueryNextClass(
                                                                                                      ctx.PreviousYear).
                                                                                                      SetParameterList
                                                                                                      ("ous",
                                                                                                       ous.Select(
                                                                                                           ou => ou.Id).
                                                                                                           ToList()).
                                                                                                      SetParameter(
                                                                                                          "ctFrom",
                                                                                                          Byte.Parse(
                                                                                                              "3")).
                                                                                                      SetParameter(
                                                                                                          "ctTo",
                                                                                                          Byte.Parse(
                                                                                                              "3")).UniqueResult<
                                                                                                          long>();
                                                                                          }));
            // Row 04 binds the range 4 to 4.
            report.Add(GetRazdel3Row("\t4 класс", "04", ctx, ous =>
                                                                 {
                                                                     return
                                                                         (int)
                                                                         GetQueryNextClass(ctx.PreviousYear).
                                                                             SetParameterList("ous",
                                                                                              ous.Select(ou => ou.Id).
                                                                                                  ToList()).
                                                                             SetParameter("ctFrom", Byte.Parse("4")).
                                                                             SetParameter("ctTo", Byte.Parse("4"))
                                                                             .UniqueResult<long>();
                                                                 }));
            // Rows 05 and 06 use the GetQueryNextClassOrFromBasicOu builder, with the range 5 to 9
            // here.
            report.Add(GetRazdel3Row("5-9 классы", "05", ctx, ous =>
                                                                  {
                                                                      return
                                                                          (int)
                                                                          GetQueryNextClassOrFromBasicOu(
                                                                              ctx.PreviousYear).SetParameterList(
                                                                                  "ous",
                                                                                  ous.Select(ou => ou.Id).ToList())
                                                                              .SetParameter(
                                                                                  "ctFrom", Byte.Parse("5"))
                                                                              .SetParameter("ctTo", Byte.Parse("9")).
                                                                              UniqueResult<long>();
                                                                  }));
            // Row 06 narrows that builder to class 9 alone.
            report.Add(GetRazdel3Row("\tиз них 9 класс", "06", ctx, ous =>
                                                                        {
                                                                            return
                                                                                (int)
                                                                                GetQueryNextClassOrFromBasicOu(
                                                                                    ctx.PreviousYear).SetParameterList
                                                                                    ("ous",
                                                                                     ous.Select(
                                                                                         ou => ou.Id).
                                                                                         ToList()).
                                                                                    SetParameter("ctFrom",
                                                                                                 Byte.Parse("9"))
                                                                                    .SetParameter("ctTo",
                                                                                                  Byte.Parse("9")).UniqueResult
                                                                                    <long>();
                                                                        }));
            // Row 07 uses GetQueryNextClassOrFromFullOu with the range 10 to 12.
            report.Add(GetRazdel3Row("10-11 (12) классы", "07", ctx, ous =>
                                                                         {
                                                                             return
                                                                                 (int)
                                                                                 GetQueryNextClassOrFromFullOu(
                                                                                     ctx.PreviousYear).
                                                                                     SetParameterList("ous",
                                                                                                      ous.Select(
                                                                                                          ou => ou.Id).
                                                                                                          ToList())
                                                                                     .SetParameter(
                                                                                         "ctFrom", Byte.Parse("10"))
                                                                                     .SetParameter(
                                                                                         "ctTo", Byte.Parse("12")).
                                                                                     UniqueResult<long>();
                                                                         }));
            // Row 08 is a second constant zero row, added directly like row 02.
            report.Add(new Rik76Razdel23Data
            {
                Text = "из них:\r\n\t11 класс (окончили с аттестатом о среднем (полном) общем образовании)",
                RowNum = "08",
                OuCity = 0,
                OuVillage = 0
            });
            // Row 09 returns to GetQueryNextClass with the one-class range 11 to 11.
            report.Add(GetRazdel3Row("\t11 класс (переведенные в 12 класс)", "09", ctx, ous =>
                                                                                            {
                                                                                                return
                                                                                                    (int)
                                                                                                    GetQueryNextClass(
                                                                                                        ctx.
                                                                                                            PreviousYear)
                                                                                                        .
                                                                                                        SetParameterList
                                                                                                        ("ous",
                                                                                                         ous.Select(
                                                                                                             ou => ou.
                                                                                                                 Id)
                                                                                                             .ToList()).
                                                                                                        SetParameter(
                                                                                                            "ctFrom",
                                                                                                            Byte.Parse(
                                                                                                                "11")).
                                                                                                        SetParameter(
                                                                                                            "ctTo",
                                                                                                            Byte.Parse(
                                                                                                                "11")).
                                                                                                        UniqueResult<
                                                                                                            long>();
                                                                                            }));
            // Row 10 binds the range 12 to 12.
            report.Add(GetRazdel3Row("\t12 класс", "10", ctx, ous =>
                                                                  {
                                                                      return
                                                                          (int)
                                                                          GetQueryNextClass(ctx.PreviousYear).
                                                                              SetParameterList("ous",
                                                                                               ous.Select(ou => ou.Id)
                                                                                                   .ToList()).
                                                                              SetParameter("ctFrom", Byte.Parse("12"))
                                                                              .SetParameter("ctTo", Byte.Parse("12")).
                                                                              UniqueResult<long>();
                                                                  }));
            // Row 11 counts students on ToOtherSchoolAboutGraduation orders dated within the
            // previous year's period. The .Value calls need both period dates to be set; a null
            // BeginDate or EndDate throws InvalidOperationException. GetRazdel3Row calls this
            // delegate only when PreviousYear is not null.
            report.Add(GetRazdel3Row("Численность обучающихся выпускного класса, не получивших аттестат о среднем (полном) образовании", "11", ctx, ous =>
                                                                                                                                                    {
                                                                                                                                                        return
                                                                                                                                                            (int)
                                                                                                                                                            GetQuerySto().SetParameterList("ous",
                                                                                                                                                                                           ous.Select(
                                                                                                                                                                                               ou => ou.
                                                                                                                                                                                                   Id).
                                                                                                                                                                                               ToList())
                                                                                                                                                                .SetParameter(
                                                                                                                                                                    "dateFrom",
                                                                                                                                                                    ctx.
                                                                                                                                                                        PreviousYear.
                                                                                                                                                                        Period.BeginDate.
                                                                                                                                                                        Value)
                                                                                                                                                                .SetParameter("dateTo",
                                                                                                                                                                              ctx.
                                                                                                                                                                                  PreviousYear
                                                                                                                                                                                  .Period.
                                                                                                                                                                                  EndDate.Value)
                                                                                                                                                                .SetParameter("orderType",
                                                                                                                                                                              OrderType.
                                                                                                                                                                                  ToOtherSchoolAboutGraduation).
                                                                                                                                                                UniqueResult
                                                                                                                                                                <long>();
                                                                                                                                                    }));
            // Row 12 uses the same order query with order type PermissionScool5orLess.
            report.Add(GetRazdel3Row("Численность обучающихся, выдержавших экзамены экстерном за курс основной школы и получивших аттестат об основном общем образовании", "12", ctx, ous =>
                                                                                                                                                                                                                   {
                                                                                                                                                                                                                       return
                                                                                                                                                                                                                           (int)
                                                                                                                                                                                                                           GetQuerySto().SetParameterList("ous",
                                                                                                                                                                                                                                                          ous.Select(
                                                                                                                                                                                                                                                              ou => ou.
                                                                                                                                                                                                                                                                  Id).
                                                                                                                                                                                                                                                              ToList())
                                                                                                                                                                                                                               .
                                                                                                                                                                                                                               SetParameter(
                                                                                                                                                                                                                                   "dateFrom",
                                                                                                                                                                                                                                   ctx.
                                                                                                                                                                                                                                       PreviousYear
                                                                                                                                                                                                                                       .Period.
                                                                                                                                                                                                                                       BeginDate.
                                                                                                                                                                                                                                       Value)
                                                                                                                                                                                                                               .SetParameter
                                                                                                                                                                                                                               ("dateTo",
                                                                                                                                                                                                                                ctx.
                                                                                                                                                                                                                                    PreviousYear
                                                                                                                                                                                                                                    .Period.
                                                                                                                                                                                                                                    EndDate.
                                                                                                                                                                                                                                    Value)
                                                                                                                                                                                                                               .SetParameter
                                                                                                                                                                                                                               ("orderType",
                                                                                                                                                                                                                                OrderType.
                                                                                                                                                                                                                                    PermissionScool5orLess).
                                                                                                                                                                                                                               UniqueResult
                                                                                                                                                                                                                               <long>();
                                                                                                                                                                                                                   }));
            // Row 13 uses order type PermissionSchool9orLess.
            report.Add(GetRazdel3Row("Численность обучающихся, выдержавших экзамены экстерном за курс средней школы и получивших аттестат о среднем (полном) общем образовании", "13", ctx, ous =>
                                                                                                                                                                                                                                                           {
                                                                                                                                                                                                                                                               return
                                                                                                                                                                                                                                                                   (int)
                                                                                                                                                                                                                                                                   GetQuerySto().SetParameterList("ous",
                                                                                                                                                                                                                                                                                                  ous.Select(
                                                                                                                                                                                                                                                                                                      ou => ou.
                                                                                                                                                                                                                                                                                                          Id).
                                                                                                                                                                                                                                                                                                      ToList())
                                                                                                                                                                                                                                                                       .SetParameter(
                                                                                                                                                                                                                                                                           "dateFrom",
                                                                                                                                                                                                                                                                           ctx.
                                                                                                                                                                                                                                                                               PreviousYear
                                                                                                                                                                                                                                                                               .Period.
                                                                                                                                                                                                                                                                               BeginDate.
                                                                                                                                                                                                                                                                               Value)
                                                                                                                                                                                                                                                                       .
                                                                                                                                                                                                                                                                       SetParameter
                                                                                                                                                                                                                                                                       ("dateTo",
                                                                                                                                                                                                                                                                        ctx.
                                                                                                                                                                                                                                                                            PreviousYear.
                                                                                                                                                                                                                                                                            Period.
                                                                                                                                                                                                                                                                            EndDate.
                                                                                                                                                                                                                                                                            Value)
                                                                                                                                                                                                                                                                       .
                                                                                                                                                                                                                                                                       SetParameter
                                                                                                                                                                                                                                                                       ("orderType",
                                                                                                                                                                                                                                                                        OrderType.
                                                                                                                                                                                                                                                                            PermissionSchool9orLess).
                                                                                                                                                                                                                                                                       UniqueResult
                                                                                                                                                                                                                                                                       <long>();
                                                                                                                                                                                                                                                           }));
            // Row 14 uses order type Education.
            report.Add(GetRazdel3Row("Численность обучающихся, получивших образование в форме экстерната по всем классам (кроме 9, 11 и 12)", "14", ctx, ous =>
                                                                                                                                                           {
                                                                                                                                                               return
                                                                                                                                                                   (int)
                                                                                                                                                                   GetQuerySto().SetParameterList("ous",
                                                                                                                                                                                                  ous.Select(
                                                                                                                                                                                                      ou => ou.
                                                                                                                                                                                                          Id).
                                                                                                                                                                                                      ToList())
                                                                                                                                                                       .SetParameter(
                                                                                                                                                                           "dateFrom",
                                                                                                                                                                           ctx.PreviousYear.
                                                                                                                                                                               Period.
                                                                                                                                                                               BeginDate.Value)
                                                                                                                                                                       .SetParameter("dateTo",
                                                                                                                                                                                     ctx.
                                                                                                                                                                                         PreviousYear.
                                                                                                                                                                                         Period.
                                                                                                                                                                                         EndDate.
                                                                                                                                                                                         Value)
                                                                                                                                                                       .SetParameter(
                                                                                                                                                                           "orderType",
                                                                                                                                                                           OrderType.
                                                                                                                                                                               Education).
                                                                                                                                                                       UniqueResult<long>();
                                                                                                                                                           }));
            // Row 15 adds Participants over all EgeStatistic rows of the previous year for the
            // given Ou entries, whatever their subject.
            report.Add(GetRazdel3Row("Численность выпускников, допущенных к выпускным экзаменам в 11 (12) классах (чел)", "15", ctx, ous => session.Linq<EgeStatistic>().ByStudyYear(ctx.PreviousYear).InOus(ous).Sum(s => s.Participants)));

            // Row 16 adds Participants only from rows whose EgeSubject is null.
            report.Add(GetRazdel3Row("\tиз них (из стр.15) участвовавшие в едином государственном экзамене (ЕГЭ)", "16", ctx, ous => session.Linq<EgeStatistic>().ByStudyYear(ctx.PreviousYear).InOus(ous).Where(s => s.EgeSubject == null).Sum(s => s.Participants)));
            // Rows 17 and 18 read the subject with InnerId 1 (participants and passed). Rows 19
            // and 20 read the subject with InnerId 2 in the same way.
            report.Add(GetRazdel3Row("\t\tиз них (из стр.16):\r\n\t\tучаствовавшие в ЕГЭ по русскому языку", "17", ctx, ous => session.Linq<EgeStatistic>().ByStudyYear(ctx.PreviousYear).InOus(ous).Where(s => s.EgeSubject.InnerId == 1).Sum(s => s.Participants)));
            report.Add(GetRazdel3Row("\t\t\tиз них (из стр.17) сдавшие ЕГЭ", "18", ctx, ous => session.Linq<EgeStatistic>().ByStudyYear(ctx.PreviousYear).InOus(ous).Where(s => s.EgeSubject.InnerId == 1).Sum(s => s.Passed)));
            report.Add(GetRazdel3Row("\t\tучаствовавшие в ЕГЭ по математике", "19", ctx, ous => session.Linq<EgeStatistic>().ByStudyYear(ctx.PreviousYear).InOus(ous).Where(s => s.EgeSubject.InnerId == 2).Sum(s => s.Participants)));
            report.Add(GetRazdel3Row("\t\t\tиз них (из стр.19) сдавшие ЕГЭ", "20", ctx, ous => session.Linq<EgeStatistic>().ByStudyYear(ctx.PreviousYear).InOus(ous).Where(s => s.EgeSubject.InnerId == 2).Sum(s => s.Passed)));
            // Row 21 fetches the subject Ids of rows that have a subject and at least one
            // participant. Distinct and Count run in memory after ToList, so a subject listed for
            // several Ou entries counts once.
            report.Add(GetRazdel3Row("Количество общеобразовательных предметов, по которым проводился ЕГЭ (ед)", "21", ctx, ous => session.Linq<EgeStatistic>().ByStudyYear(ctx.PreviousYear).InOus(ous).Where(s => s.Participants > 0 && s.EgeSubject != null).Select(s => s.EgeSubject.Id).ToList().Distinct().Count()));

            return report;
        }

        /// <summary>
        /// Builds a new count query on StudentToOrder each time it is called, so parameters bound
        /// for one row do not carry over to the next. Callers must bind ous, dateFrom, dateTo and
        /// orderType. Orders with CancelledBy set are left out, and the date test uses between,
        /// which includes both ends.
        /// </summary>
        private IQuery GetQuerySto()
        {
            return session.CreateQuery(@"select count(sto.Student.Id) from StudentToOrder sto 
                    where sto.Order.OrderInfo.Ou.Id in (:ous) and
                    sto.Order.OrderInfo.OrderDate between :dateFrom and :dateTo and
                    sto.Order.OrderInfo.CancelledBy is null and
                    sto.Order.OrderInfo.OrderType = :orderType");
        }

        /// <summary>
        /// Builds a count of StudentInClass in the given year's study plans. The class type must be
        /// between ctFrom and ctTo, the class must have no CorrectionType and EducationFormType 0,
        /// and the out-order must be uncancelled and of a type in :types. Only prevStudyYearId is
        /// bound here, so callers must bind ctFrom, ctTo, types and ous. prevYear must not be null,
        /// since its Id is read directly.
        /// </summary>
        private IQuery GetQuery(StudyYear prevYear)
        {
            return session.CreateQuery(@"select count(sic.Student.Id) from StudentInClass as sic
                    where
                    sic.SchoolClass.StudyPlan.StudyYear.Id = :prevStudyYearId and
                    sic.SchoolClass.ClassType between :ctFrom and :ctTo and
                    sic.SchoolClass.CorrectionType is null and
                    sic.SchoolClass.EducationFormType = 0 and
                    sic.OrderOut.OrderInfo.CancelledBy is null and
                    sic.OrderOut.OrderInfo.OrderType in (:types) and
                    sic.SchoolClass.StudyPlan.Ou.Id in (:ous)").
                SetParameter("prevStudyYearId", prevYear.Id);
        }

        /// <summary>
        /// Unlike the other row helpers, this one adds CityClosed and VillageClosed (Ou entries
        /// with a status change during the previous year) to the open main entries and filials.
        /// Union then drops the repeats that closed lists can hold. func is called once per
        /// non-empty group, and only when ctx.PreviousYear is set; otherwise the column is 0.
        /// </summary>
        private static Rik76Razdel23Data GetRazdel3Row(string text, string rowNum, Rik76OuData ctx,
                                                     Func<IEnumerable<Ou>, int> func)
        {
            var cityOus = ctx.CityOus.Union(ctx.CityFilials).Union(ctx.CityClosed).ToList();
            var villageOus = ctx.VillageOus.Union(ctx.VillageFilials).Union(ctx.VillageClosed).ToList();
            var report = new Rik76Razdel23Data
            {
                Text = text,
                RowNum = rowNum,
                OuCity = cityOus.Count > 0 && ctx.PreviousYear != null ? func(cityOus) : 0,
                OuVillage = villageOus.Count > 0 && ctx.PreviousYear != null ? func(villageOus) : 0
            };
            return report;
        }
        #endregion

        /// <summary>
        /// Section 2: counts of classes in three class-type bands. Row 04 totals the three rows,
        /// since the list holds only rows 01 to 03 when Sum runs.
        /// </summary>
        private List<Rik76Razdel23Data> GetRazdel2(Rik76OuData ctx, DateTime date, StudyYear year)
        {
            var report = new List<Rik76Razdel23Data>
                             {
                                 GetRazdel2Row("Число 1-3 (4) и подготовительных классов и классов-комплектов","01", ctx, ClassType._1, ClassType._4, date, year),
                                 GetRazdel2Row("Число 5-9 классов и классов-комплектов", "02", ctx, ClassType._5, ClassType._9, date, year),
                                 GetRazdel2Row("Число 10-11 (12) классов и классов-комплектов","03", ctx, ClassType._10, ClassType._12, date, year)
                             };
            report.Add(Rik76Razdel23Data.Sum("Всего классов и классов-комплектов (сумма строк 01-03)", "04", report));
            return report;
        }

        /// <summary>
        /// Each column passes the merged main entries and filials to GetCount. The class-type
        /// bounds are inclusive, and the year and date decide which complects and classes are in
        /// play.
        /// </summary>
        private Rik76Razdel23Data GetRazdel2Row(string text, string rowNum, Rik76OuData ctx,
                                               ClassType minClassType, ClassType maxClassType, DateTime date, StudyYear year)
        {
            var report = new Rik76Razdel23Data
                             {
                                 Text = text,
                                 RowNum = rowNum,
                                 OuCity = GetCount(ctx.CityOus.Union(ctx.CityFilials).ToList(), minClassType, maxClassType, date, year),
                                 OuVillage = GetCount(ctx.VillageOus.Union(ctx.VillageFilials).ToList(), minClassType, maxClassType, date, year)
                             };
            return report;
        }


        /// <summary>
        /// Counts classes, treating a class complect as a single unit. Complects of the given year
        /// with a type in range and at least one class of EducationFormType._0 without a
        /// CorrectionType are loaded with the Ids of their classes. Classes present on the date
        /// with the same form and correction rules are selected by Id. The result is the number of
        /// classes that belong to no complect, plus the number of complects. Example: a complect
        /// holding classes 5 and 6, plus classes 7 and 8 on their own, gives 2 + 1 = 3.
        /// </summary>
        private int GetCount(ICollection<Ou> ous, ClassType minClassType,
                             ClassType maxClassType, DateTime date, StudyYear year)
        {
            // An empty Ou list returns 0 before any query runs.
            if (ous.Count == 0)
            {
                return 0;
            }
            // The class-type range is tested on the int values of the enum. The dictionary maps
            // each complect Id to the Ids of all its classes, including those that fail the form
            // or correction test.
            var complects =
                session.Linq<ClassComplect>().Where(complect => ous.Contains(complect.StudyPlan.Ou)).Where(
                    complect => complect.StudyPlan.StudyYear == year).Where(
                        complect =>
                        (int)complect.ClassType >= (int)minClassType &&
                        (int)complect.ClassType <= (int)maxClassType).Where(
                            complect =>
                            complect.Classes.Any(
                                sc =>
                                sc.EducationFormType == EducationFormType._0 &&
                                sc.CorrectionType == null)).ToDictionary(complect => complect.Id,
                                                                    complect =>
                                                                    complect.Classes.Select(sc => sc.Id));
            // The lambda parameter named complect here is a SchoolClass. This query is not run
            // until it is enumerated below.
            var ids =
                    session.Linq<SchoolClass>().OnDate(date).Where(complect => ous.Contains(complect.StudyPlan.Ou)).Where(
                            sc =>
                            sc.EducationFormType == EducationFormType._0 && sc.CorrectionType == null).ByClassType(minClassType, maxClassType).
                            Select(sc => sc.Id);
            int num;
            // When there are no complects, the class count is taken directly in the database
            // without loading Ids.
            if (complects.Count() != 0)
            {
                var list = ids.ToList();
                // Each class Id is checked against every class Id of every complect in memory. A
                // class found in any complect is dropped, because that complect is counted once on
                // the next line.
                num =  list.Where(l => complects.Values.All(ouIds => ouIds.All(l1 => l1 != l))).Count();
            }
            else
            {
                num = ids.Count();
            }
            // Each complect adds one, whichever branch ran above.
            num += complects.Count;
            return num;
        }
        #region 12-НД

        /// <summary>
        /// Table 13 uses the same row categories as Table 12 rows 02 to 14. Instead of counting
        /// students it adds the Qualification1q to Qualification12 property values for the year,
        /// per column. Row 01 is inserted first as the total of rows 02, 03, 11, 12 and 13.
        /// </summary>
        private List<Rik76Table12Data> GetTable3(Rik76OuData ctx, StudyYear year)
        {
            var report = new List<Rik76Table12Data>
                             {
                                 GetTable3Row("в образовательных учреждениях для детей дошкольного и младшего школьного возраста", "02", t => t.IsYoung, ctx, year),
                                 GetTable3Row("в общеобразовательных учреждениях и школах-интернатах", "03", IsCommonOrInternat, ctx, year),
                                 GetTable3Row("в начальных", "04", t => IsCommonOrInternat(t) && t.IsBeginnerSchool(), ctx, year),
                                 GetTable3Row("в основных", "05", t => IsCommonOrInternat(t) && t.IsBasicSchool(), ctx, year),
                                 GetTable3Row("в средних", "06", t => IsCommonOrInternat(t) && t.IsFullSchool(), ctx, year),
                                 GetTable3Row("из них (из стр.06) в имеющих только 10-11(12) классы", "07",
                                              t => IsCommonOrInternat(t) && t.IsFullSchool() && HasOnlyHighClasses(t, year),
                                              ctx, year),
                                 GetTable3Row("в общеобразовательных учреждениях с углубленным изучением отдельных предметов", "08", t => IsCommonOrInternat(t) && t.IsDeepStudy, ctx, year),
                                 GetTable3Row("в гимназиях", "09", t => IsCommonOrInternat(t) && t.IsGymnasy, ctx, year),
                                 GetTable3Row("в лицеях", "10", t => IsCommonOrInternat(t) && t.IsLicey, ctx, year),
                                 GetTable3Row("в кадетских учреждениях", "11", t => t.IsCadetSchool, ctx, year),
                                 GetTable3Row("в общеобразовательных школах-интернатах с первоначальной летной подготовкой", "12", t => t.IsSummerInternat, ctx, year), GetTable3Row("в специальных (коррекционных) образовательных учреждениях и классах для обучающихся, воспитанников с ограниченными возможностями здоровья", "13", t => t.IsCorrectionLimitedHealth, ctx, year),
                                 GetTable3Row("из них (из стр.13) в классах", "14", t => t.IsCorrectionLimitedHealth, ctx, year)
                             };
            // The total is computed from rows chosen by RowNum before it is inserted, and Insert
            // at index 0 puts it at the top without changing any other row's number.
            report.Insert(0, Rik76Table12Data.Sum("Всего обучающихся (сумма строк 02, 03, 11, 12, 13)", "01", report.Where(data => new[] { "02", "03", "11", "12", "13" }.Contains(data.RowNum))));
            return report;
        }

        /// <summary>
        /// Возвращает одну строку из таблицы 12-НД
        /// </summary>
        /// <param name="text">Текст строки</param>
        /// <param name="rowNum">Номер строки</param>
        /// <param name="ouFilter">Фильтр</param>
        /// <returns>Строка отчета 12-НД</returns>
        private Rik76Table12Data GetTable3Row(string text, string rowNum, Func<Ou, bool> ouFilter, Rik76OuData ctx, StudyYear year)
        {
            // A null filter means every Ou passes.
            if (ouFilter == null)
            {
                ouFilter = ou => true;
            }

            // Only Ou entries with IsInternatNotCorrectionSchool set are considered before the row
            // filter. Filials are kept in their own columns here rather than merged into OuCity.
            // These sequences are deferred: they are enumerated once by Count and again inside
            // rowFunc.
            var cityOus = ctx.CityOus.Where(ou => ou.IsInternatNotCorrectionSchool).Where(ouFilter);
            var villageOus = ctx.VillageOus.Where(ou => ou.IsInternatNotCorrectionSchool).Where(ouFilter);
            var cityFilials = ctx.CityFilials.Where(ou => ou.IsInternatNotCorrectionSchool).Where(ouFilter);
            var villageFilials = ctx.VillageFilials.Where(ou => ou.IsInternatNotCorrectionSchool).Where(ouFilter);

            // Runs one query per call and sums all thirteen Qualification property types together,
            // so the result is one number for the whole Ou set, not per class.
            Func<IEnumerable<Ou>, int> rowFunc = ous =>
                                                     {
                                                         var query3 =
                                                             session.Linq<OuProperty>().ByOus(ous).ByStudyYear(year);
                                                         return query3.Where(
                                                             p =>
                                                             new[]
                                                                 {
                                                                     OuPropertyType.Qualification1q,
                                                                     OuPropertyType.Qualification1f,
                                                                     OuPropertyType.Qualification2,
                                                                     OuPropertyType.Qualification3,
                                                                     OuPropertyType.Qualification4,
                                                                     OuPropertyType.Qualification5,
                                                                     OuPropertyType.Qualification6,
                                                                     OuPropertyType.Qualification7,
                                                                     OuPropertyType.Qualification8,
                                                                     OuPropertyType.Qualification9,
                                                                     OuPropertyType.Qualification10,
                                                                     OuPropertyType.Qualification11,
                                                                     OuPropertyType.Qualification12
                                                                 }.Contains(p.OuPropertyType)).Select(p => p.OuData).
                                                             ToList().
                                                             Sum((s) =>
                                                                 {
                                                                     return Rik76Ext.GetDataAsInt(s);
                                                                 });
                                                     };
            // A column stays 0 when its Ou set is empty, and rowFunc is not called for it.
            var report = new Rik76Table12Data
                             {
                                 Text = text,
                                 RowNum = rowNum,
                                 OuCity = cityOus.Count() > 0 ? rowFunc(cityOus) : 0,
                                 OuVillage = villageOus.Count() > 0 ? rowFunc(villageOus) : 0,
                                 FilialCity = cityFilials.Count() > 0 ? rowFunc(cityFilials) : 0,
                                 FilialVillage = villageFilials.Count() > 0 ? rowFunc(villageFilials) : 0
                             };
            return report;
        }

        /// <summary>
        /// Table 12: students enrolled on the date with EducationFormType._0, counted per category.
        /// f1 also applies the NotCorrectionDayForm restriction and serves the general rows. f2
        /// counts without it and serves the special rows 15 to 17. Rows 13, 14, 18, 19 to 23 use
        /// their own delegates. Row 01 is inserted first as the total of rows 02, 03, 11, 12, 13,
        /// 15, 16 and 17.
        /// </summary>
        public List<Rik76Table12Data> GetTable2(Rik76OuData ctx, StudyYear year, DateTime date)
        {
            var sics = session.Linq<StudentInClass>().OnDate(date).ByEducationForm(EducationFormType._0);
            var sicsNotCorrection = sics.NotCorrectionDayForm();
            // Both delegates run a fresh count per call, composed from the deferred sics queries
            // above.
            Func<IEnumerable<Ou>, int> f1 = ous => sicsNotCorrection.InOus(ous).Count();
            Func<IEnumerable<Ou>, int> f2 = ous => sics.InOus(ous).Count();
            var report = new List<Rik76Table12Data>
                             {
                                 GetTable2Row("в образовательных учреждениях для детей дошкольного и младшего школьного возраста", "02", t => t.IsYoung, ctx, f1),
                                 GetTable2Row("в общеобразовательных учреждениях и школах-интернатах", "03", IsCommonOrInternat, ctx, f1),
                                 GetTable2Row("в начальных", "04", t => IsCommonOrInternat(t) && t.IsBeginnerSchool(), ctx, f1),
                                 GetTable2Row("в основных", "05", t => IsCommonOrInternat(t) && t.IsBasicSchool(), ctx, f1),
                                 GetTable2Row("в средних", "06", t => IsCommonOrInternat(t) && IsNormalFullSchool(t), ctx, f1),
                                 GetTable2Row("из них (из стр.06) в имеющих только 10-11(12) классы", "07",
                                              t => IsCommonOrInternat(t) && IsNormalFullSchool(t) && HasOnlyHighClasses(t, year),
                                              ctx, f1),
                                 GetTable2Row("в общеобразовательных учреждениях с углубленным изучением отдельных предметов", "08", t => IsCommonOrInternat(t) && t.IsDeepStudy, ctx, f1),
                                 GetTable2Row("в гимназиях", "09", t => IsCommonOrInternat(t) && t.IsGymnasy, ctx, f1),
                                 GetTable2Row("в лицеях", "10", t => IsCommonOrInternat(t) && t.IsLicey, ctx, f1),
                                 GetTable2Row("в кадетских учреждениях", "11", t => t.IsCadetSchool, ctx, f1),
                                 GetTable2Row("в общеобразовательных школах-интернатах с первоначальной летной подготовкой", "12", t => t.IsSummerInternat, ctx, f1), GetTable2Row("в специальных (коррекционных) образовательных учреждениях и классах для обучающихся, воспитанников с ограниченными возможностями здоровья", "13", null, ctx, ous =>
                                      {
                                          // Row 13 counts every student in Ou entries flagged
                                          // IsCorrectionLimitedHealth. It then adds students in
                                          // correction-type classes of the Ou entries that carry
                                          // none of the four special flags. The two Ou sets do not
                                          // overlap, so no student is counted twice.
                                          var corrOus = ous.Where(t =>  t.IsCorrectionLimitedHealth);
                                          // Left out of the second set: IsCorrectionLimitedHealth,
                                          // IsPsychoPedMedSocialSchool, IsDeviantSchool and
                                          // IsSatanoryLongTimeDisease entries.
                                          var corrOus1 = ous.Where(t => !(t.IsCorrectionLimitedHealth || t.IsPsychoPedMedSocialSchool || t.IsDeviantSchool || t.IsSatanoryLongTimeDisease));
                                          int res = sics.InOus(corrOus).Count();
                                          res += sics.InOus(corrOus1).Count(s => s.SchoolClass.CorrectionType != null);
                                          return res;
                                      }), 
                                      GetTable2Row("из них (из стр.13) в классах", "14", ou => !(ou.IsCorrectionLimitedHealth || ou.IsPsychoPedMedSocialSchool || ou.IsDeviantSchool || ou.IsSatanoryLongTimeDisease), ctx, ous => sics.InOus(ous).Count(s => s.SchoolClass.CorrectionType != null)),
            GetTable2Row("в специальных учебно-воспитательных учреждениях для детей и подростков с девиантным поведением", "15", t => t.IsDeviantSchool, ctx, f2),
            GetTable2Row("в оздоровительных образовательных учреждениях санаторного типа для детей, нуждающихся в длительном лечении", "16", t => t.IsSatanoryLongTimeDisease, ctx, f2),
            GetTable2Row("в образовательных учреждениях для детей, нуждающихся в психолого-педагогической и медико-социальной помощи", "17", t => t.IsPsychoPedMedSocialSchool, ctx, f2),
            GetTable2Row("Численность детей-сирот и детей, оставшихся без попечения родителей, в образовательных учреждениях общего типа*", "18", t => IsCommonOrInternat(t), ctx, ous =>
                                                                                                                                           {
                                                                                                                                               // Row 18 counts students with a non-null Orphan
                                                                                                                                               // record, using the restricted query and common or
                                                                                                                                               // internat Ou entries only.
                                                                                                                                               var res = sicsNotCorrection.InOus(ous).Count(sio => sio.Student.Orphan != null);
                                                                                                                                               return res;
                                                                                                                                           }),
            GetTable2Row("Численность обучающихся в группах продленного дня", "19", null, ctx, ou =>
                {
                    // The incoming sequence is turned into a list so that the Contains test inside
                    // the query works over a fixed set.
                    var ous = ou.ToList();
                    // Row 19 adds the parsed ContinuousGroup property values for the year. Row 20
                    // below does the same with ContinuousLessFourth.
                    var ids = session.Linq<OuProperty>().Where(
                            p => p.StudyYear == year &&
                            ous.Contains(p.Ou) && p.OuPropertyType == OuPropertyType.ContinuousGroup).
                            Select(p => p.OuData).ToList().Sum(p => Rik76Ext.GetDataAsInt(p));
                    return ids;
                }),
                                 GetTable2Row("из них (из стр. 19) обучающихся 1-3 (4) классов", "20", null, ctx,
                                              ou => {
                                                        var ous = ou.ToList();
                                                        var ids = session.Linq<OuProperty>().Where(
                                                                p => p.StudyYear == year && ous.Contains(p.Ou) &&
                                                                p.OuPropertyType ==
                                                                OuPropertyType.ContinuousLessFourth).
                                                            Select(p => p.OuData).ToList().Sum(
                                                                p => Rik76Ext.GetDataAsInt(p));
                                                        return ids;
                                                    }),
                                 GetTable2Row("Численность обучающихся, занимающихся:\r\n\tво второй смене", "21", null, ctx, ous => sics.InOus(ous).ByEducationForm(EducationFormType._0).Count(s => s.SchoolClass.Smena == SmenaType.Smena1)),
                                 GetTable2Row("в третьей смене", "22", null, ctx, ous => sics.InOus(ous).ByEducationForm(EducationFormType._0).Count(s => s.SchoolClass.Smena == SmenaType.Smena2)),
                                 GetTable2Row("Численность обучающихся, воспитанников с ограниченными возможностями здоровья в обычных классах**", "23", null, ctx,
                                              ous =>
                                              {
                                                  // Row 23 casts Student.Deviation.Development to
                                                  // DevelopmentDeviationType and keeps students whose
                                                  // value is _0 or _2. It uses the restricted query
                                                  // and all Ou entries.
                                                  var res = sicsNotCorrection.InOus(ous).Count(s => new[] { DevelopmentDeviationType._0, DevelopmentDeviationType._2 }.Contains((DevelopmentDeviationType)s.Student.Deviation.Development));
                                                  return res;
                                              })
                             };
            // The total is taken by RowNum before insertion. GetRazdel423 later reads rows 02 and
            // 04 of this list by RowNum too, so the inserted row 01 does not disturb it.
            report.Insert(0, Rik76Table12Data.Sum("Всего обучающихся (сумма строк 02, 03, 11, 12, 13, 15, 16, 17)", "01", report.Where(data => new[] { "02", "03", "11", "12", "13", "15", "16", "17" }.Contains(data.RowNum))));
            return report;
        }

        /// <summary>
        /// Rows 24 to 27 under Table 12. Each is one number over AllNotReconOus, built from
        /// students enrolled on the date. Unlike Table 12 there is no education-form filter here.
        /// Rows 24 and 25 count StudyType.Individual, and row 25 also requires a non-null
        /// Deviation.Invalid. Row 27 counts StudyType._2.
        /// </summary>
        private List<Rik76OneValueData> GetTable2Bottom(Rik76OuData ctx, DateTime date)
        {
            var sics = session.Linq<StudentInClass>().OnDate(date);
            var report = new List<Rik76OneValueData>
                             {
                                 GetUnderTable2Row("Численность детей, обучающихся индивидуально на дому по специальным программам (из стр. 01)", "24", null, ctx, ous => sics.InOus(ous).Count(s => s.StudyType == StudyType.Individual)),
                                 GetUnderTable2Row("из них (из стр.24) численность детей - инвалидов", "25", null, ctx, ous => sics.InOus(ous).Where(sic => sic.Student.Deviation.Invalid != null).Count(s => s.StudyType == StudyType.Individual)),
                                 GetUnderTable2Row("Численность детей-инвалидов (из строк 02, 03, 11, 12) (без обучающихся в специальных (коррекционных) образовательных учреждениях и классах для детей с ограниченными возможностями здоровья)", "26", ou => ou.IsYoung || IsCommonOrInternat(ou) || ou.IsCadetSchool || ou.IsSummerInternat, ctx,
                              ous =>
                              {
                                  // Row 26 counts students with a non-null Deviation.Invalid, with
                                  // the NotCorrectionDayForm restriction, in Ou entries that pass
                                  // the four-part filter given for this row.
                                  var res = sics.InOus(ous).Where(sic => sic.Student.Deviation.Invalid != null).NotCorrectionDayForm().Count();
                                  return res;
                              }),
                                 GetUnderTable2Row("Численность детей, обучающихся в форме семейного образования", "27", null, ctx, ous => sics.InOus(ous).Count(s => s.StudyType == StudyType._2))
                             };
            return report;
        }

        /// <summary>
        /// Applies the filter (null means all) to AllNotReconOus and passes the deferred sequence
        /// to func. There is no empty check here, so func runs even when no Ou passes.
        /// </summary>
        private static Rik76OneValueData GetUnderTable2Row(string text, string rowNum, Func<Ou, bool> ouFilter, Rik76OuData ctx,
                                              Func<IEnumerable<Ou>, int> func)
        {
            if (ouFilter == null)
            {
                ouFilter = ou => true;
            }
            var report = new Rik76OneValueData
            {
                Text = text,
                RowNum = rowNum,
                Itogo = func(ctx.AllNotReconOus.Where(ouFilter))
            };
            return report;
        }

        /// <summary>
        /// A full school that is none of deep study, gymnasium, lyceum, cadet or summer internat.
        /// Tables 11 and 12 use it for rows 06 and 07; Table 13 tests IsFullSchool alone for those
        /// rows.
        /// </summary>
        private static bool IsNormalFullSchool(Ou ou)
        {
            return ou.IsFullSchool() && !ou.IsDeepStudy && !ou.IsGymnasy && !ou.IsLicey && !ou.IsCadetSchool &&
                   !ou.IsSummerInternat;
        }

        /// <summary>
        /// Table 11: counts Ou entries per category in six columns. Rows 02 to 16 are categories,
        /// and rows 17 to 20 are subsets of row 01 that are not part of the total. Row 01 is
        /// inserted first as the total of rows 02, 03 and 11 to 16.
        /// </summary>
        public List<Rik76Table11Data> GetTable1(Rik76OuData ctx, StudyYear studyYear)
        {
            var report = new List<Rik76Table11Data>
                             {
                                 GetTable1Row("    образовательные учреждения для детей дошкольного и младшего школьного возраста", "02", t => t.IsYoung, ctx),
                                 GetTable1Row("    общеобразовательные учреждения и школы-интернаты", "03", IsCommonOrInternat, ctx),
                                 GetTable1Row("        начальные", "04", t => IsCommonOrInternat(t) && t.IsBeginnerSchool(), ctx),
                                 GetTable1Row("        основные", "05", t => IsCommonOrInternat(t) && t.IsBasicSchool(), ctx),
                                 GetTable1Row("        средние", "06", t => IsCommonOrInternat(t) && IsNormalFullSchool(t), ctx),
                                 GetTable1Row("                из них (из стр.06) имеющие только 10-11(12) классы", "07",
                                              t =>
                                              IsCommonOrInternat(t) && IsNormalFullSchool(t) &&
                                              HasOnlyHighClasses(t, studyYear), ctx),
                                 GetTable1Row("        общеобразовательные учреждения с углубленным изучением отдельных предметов", "08", t => IsCommonOrInternat(t) && t.IsDeepStudy, ctx),
                                 GetTable1Row("        гимназии", "09", t => IsCommonOrInternat(t) && t.IsGymnasy, ctx),
                                 GetTable1Row("        лицеи", "10", t => IsCommonOrInternat(t) && t.IsLicey, ctx),
                                 GetTable1Row("    кадетские учреждения", "11", t => t.IsCadetSchool, ctx),
                                 GetTable1Row("    общеобразовательные школы-интернаты с первоначальной летной подготовкой", "12", t => t.IsSummerInternat, ctx), GetTable1Row("    специальные (коррекционные) образовательные учреждения для обучающихся, воспитанников с ограниченными возможностями здоровья", "13", t => t.IsCorrectionLimitedHealth, ctx),
                                 GetTable1Row("    специальные учебно-воспитательные учреждения для детей и подростков с девиантным поведением", "14", t => t.IsDeviantSchool, ctx),
                                 GetTable1Row("    оздоровительные образовательные учреждения санаторного типа для детей, нуждающихся в длительном лечении", "15", t => t.IsSatanoryLongTimeDisease, ctx),
                                 GetTable1Row("    образовательные учреждения для детей, нуждающихся в психолого-педагогической и медико-социальной помощи", "16", t => t.IsPsychoPedMedSocialSchool, ctx),
                                 GetTable1Row("Из них (из стр. 01):\r\n\tобразовательные учреждения для детей-сирот и детей, оставшихся без попечения родителей", "17", t =>t.IsOrphanSchool, ctx),
                                 GetTable1Row("    учреждения с группами продленного дня", "18", t => HasContiniousGroups(t, studyYear), ctx),
                                 GetTable1Row("    учреждения, ведущие занятия:\r\n\tв две смены", "19", t => IsSmenaOu(t, studyYear, SmenaType.Smena1), ctx),
                                 GetTable1Row("    в три смены", "20", t => IsSmenaOu(t, studyYear, SmenaType.Smena2), ctx)
                             };
            // Rows 04 to 10 are left out of the total because they break down row 03. Rows 17 to
            // 20 are left out because they are subsets.
            report.Insert(0, Rik76Table11Data.Sum("Всего учреждений (сумма строк 02, 03, 11 - 16)", "01", report.Where(data => new[] { "02", "03", "11", "12", "13", "14", "15", "16" }.Contains(data.RowNum))));
            return report;
        }

        /// <summary>
        /// Builds the shared context for all sections. FilterOus may narrow the input, evening
        /// schools are dropped, and each remaining Ou is paired with its status on the date. Open
        /// Ou entries are split into city or village and main or filial, those under repair into
        /// city or village, and Ou entries with a status change during the previous year become the
        /// closed lists.
        /// </summary>
        public Rik76OuData GetContext(IEnumerable<Ou> ouList, StudyYear year, DateTime date)
        {
            var filtered = FilterOus(ouList);
            // ToList fixes the non-evening set because it is used twice: once for the status
            // lookup and once inside the closed-entry query.
            var notEvening = filtered.Where(ou => !ou.IsEveningSchool).ToList();
            // Distinct relies on the equality of StatusPair to drop repeated pairs, and ToLookup
            // groups the Ou entries by status string. OuStatusDao is called once per non-evening
            // Ou.
            var distincted = notEvening.Select(ou => new StatusPair<string, Ou>(OuStatusDao.GetStatus(ou, date), ou)).ToList().Distinct().ToLookup(pair => pair.Status, pair => pair.Ou);
            // Assumes at most one StudyYear with YearNumber one less than this year. UniqueResult
            // throws if there are several; a missing year gives null, and then no school counts
            // as closed in it and the rows of the previous year stay zero.
            var previousYear = FindPreviousYear(year);
            // An Ou appears once per status change inside the previous year's period, with both
            // ends included, so the list can hold repeats. GetRazdel3Row, the only reader of the
            // closed lists, removes them with Union. Without a previous year the list is empty.
            var recon = previousYear == null ? new List<Ou>() : session.Linq<OuStatus>().Where(
                t => t.ChangeDate >= previousYear.Period.BeginDate && t.ChangeDate <=
                                                                     previousYear.Period.EndDate).Where(
                t => notEvening.Contains(t.Ou)).Select(t => t.Ou).ToList();
            // Closed entries are split by Passport.IsCity only, with no filial test.
            var recon2 = recon.Where(ou => ou.Passport.IsCity).ToList();
            var recon3 = recon.Where(ou => !ou.Passport.IsCity).ToList();
            // Indexing an ILookup with a missing key gives an empty sequence, so a date on which
            // no Ou has this status leaves every open group empty rather than throwing.
            var open = distincted["Открыто"];
            // Ou entries with this status only feed the Reconstruct columns of Table 11. They are
            // not in any of the open groups.
            var open2 = distincted["Закрыто на кап. ремонт"];
            // IsFilial makes a DAO call per test. For a city Ou it runs once here and once for
            // cityFilials, and the same holds for village entries, so each open Ou costs two
            // lookups.
            var cityOus = open.Where(ou => ou.Passport.IsCity && !IsFilial(ou)).ToList();
            var villageOus = open.Where(ou => !ou.Passport.IsCity && !IsFilial(ou)).ToList();
            var cityFilials = open.Where(ou => ou.Passport.IsCity && IsFilial(ou)).ToList();
            var villageFilials = open.Where(ou => !ou.Passport.IsCity && IsFilial(ou)).ToList();
            var cityRecon = open2.Where(ou => ou.Passport.IsCity).ToList();
            var villageRecon = open2.Where(ou => !ou.Passport.IsCity).ToList();
            return new Rik76OuData
                       {
                           CityFilials = cityFilials,
                           CityOus = cityOus,
                           CityRecon = cityRecon,
                           VillageFilials = villageFilials,
                           VillageOus = villageOus,
                           VillageRecon = villageRecon,
                           PreviousYear = previousYear,
                           CityClosed = recon2,
                           VillageClosed = recon3
                       };
        }

        /// <summary>
        /// Extension hook called at the start of GetContext. The base version returns the list
        /// unchanged, and a derived generator can override it to narrow which Ou entries take part.
        /// </summary>
        protected virtual IEnumerable<Ou> FilterOus(IEnumerable<Ou> ouList)
        {
            return ouList;
        }

        /// <summary>
        /// True when the Ou has at least one class with EducationFormType._0 in the year on Smena1
        /// and at least one on the given shift. With Smena1 as the argument this reduces to having
        /// any Smena1 class. Two separate count queries run.
        /// </summary>
        private bool IsSmenaOu(Ou ou, StudyYear year, SmenaType smena)
        {
            var classes = session.Linq<SchoolClass>().ForOu(ou).InYear(year).ByEducationForm(EducationFormType._0);
            return classes.Count(sc => sc.Smena == SmenaType.Smena1) > 0 && classes.Count(sc => sc.Smena == smena) > 0;
        }

        /// <summary>
        /// True only when a ContinuousGroup property exists for the Ou and year and its parsed
        /// value is above zero. A missing property gives false.
        /// </summary>
        private bool HasContiniousGroups(Ou ou, StudyYear year)
        {
            var p = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.ContinuousGroup, year.Id);
            if (p == null)
            {
                return false;
            }
            return p.GetDataAsInt() > 0;
        }

        /// <summary>
        /// True when the Ou has no class below type _10 in that year's study plans, compared as
        /// bytes. An Ou with no classes at all in the year also passes.
        /// </summary>
        private bool HasOnlyHighClasses(Ou ou, StudyYear year)
        {
            var classes = session.Linq<SchoolClass>().Where(sc => sc.StudyPlan.Ou == ou && sc.StudyPlan.StudyYear == year);
            return (!classes.Any(sc => (byte)sc.ClassType < (byte)ClassType._10));
        }

        /// <summary>
        /// Shared category test: an Ou counts as common or internat when either flag is set.
        /// </summary>
        private static bool IsCommonOrInternat(Ou t)
        {
            return t.IsCommonSchool || t.IsInternatSchool;
        }

        /// <summary>
        /// Counts Ou entries in memory with the filter (null means all) over six lists: main
        /// entries, filials and under-repair entries, each split into city and village. Unlike the
        /// Table 12 and 13 helpers, the city column here does not include filials.
        /// </summary>
        private static Rik76Table11Data GetTable1Row(string text, string rowNum, Func<Ou, bool> filter, Rik76OuData ctx)
        {
            if (filter == null)
            {
                filter = ou => true;
            }
            var report = new Rik76Table11Data
                             {
                                 Text = text,
                                 RowNum = rowNum,
                                 OuCity = ctx.CityOus.Count(filter),
                                 OuVillage = ctx.VillageOus.Count(filter),
                                 FilialCity = ctx.CityFilials.Count(filter),
                                 FilialVillage = ctx.VillageFilials.Count(filter),
                                 ReconstructCity = ctx.CityRecon.Count(filter),
                                 ReconstructVillage = ctx.VillageRecon.Count(filter)
                     };
            return report;
        }

        /// <summary>
        /// Applies the filter (null means all), then computes four columns with rowFunc. OuCity and
        /// OuVillage cover main entries merged with filials, while FilialCity and FilialVillage
        /// cover filials alone, so filial students appear in both. Each non-empty set costs one
        /// rowFunc call, up to four per row. The deferred Where sequences are enumerated again by
        /// each Count and rowFunc.
        /// </summary>
        private static Rik76Table12Data GetTable2Row(string text, string rowNum, Func<Ou, bool> filter, Rik76OuData ctx,
                                              Func<IEnumerable<Ou>, int> rowFunc)
        {
            if (filter == null)
            {
                filter = ou => true;
            }
            var cityFilials = ctx.CityFilials.Where(filter);
            var villageFilials = ctx.VillageFilials.Where(filter);
            var cityOus = ctx.CityOus.Where(filter).Union(cityFilials);
            var villageOus = ctx.VillageOus.Where(filter).Union(villageFilials);
            var report = new Rik76Table12Data
                             {
                                 Text = text,
                                 RowNum = rowNum,
                                 OuCity = cityOus.Count() > 0 ? rowFunc(cityOus) : 0,
                                 OuVillage = villageOus.Count() > 0 ? rowFunc(villageOus) : 0,
                                 FilialCity = cityFilials.Count() > 0 ? rowFunc(cityFilials) : 0,
                                 FilialVillage = villageFilials.Count() > 0 ? rowFunc(villageFilials) : 0
                             };
            return report;
        }
        #endregion

        #region Вспомогательные функции

        /// <summary>
        /// Treats an Ou as a filial when FilialInfoDao.GetForOu returns a non-null record. Each
        /// call queries the DAO again.
        /// </summary>
        private bool IsFilial(Ou ou)
        {
            return FilialInfoDao.GetForOu(ou.Id) != null;
        }

        #endregion

        /// <summary>
        /// Merges several Rik76 reports into one. The list must be non-null, non-empty and start
        /// with a DtoRik76Report, as the asserts check. Cast then throws InvalidCastException if a
        /// later item is another type. ThisYear is taken from the first report. List sections are
        /// combined with ReportsSummator.SumList and single-object sections with
        /// ReportsSummator.Sum.
        /// </summary>
        public override DtoReport Sum(IList<DtoReport> reports)
        {
            KAssert.IsNotNull(reports);
            KAssert.IsTrue(reports.Count > 0);
            KAssert.IsTrue(reports[0] is DtoRik76Report);
            var cast = reports.Cast<DtoRik76Report>().ToList();
            var first = cast.First();
            // Every section that DoGenerate fills, including Razdel423, must be listed here as
            // well, or it is left empty in the merged report.
            return new DtoRik76Report
                             {
                                 ThisYear = first.ThisYear,
                                 Table11 = ReportsSummator.SumList(cast, report => report.Table11),
                                 Table12 = ReportsSummator.SumList(cast, report => report.Table12),
                                 Table12Bottom = ReportsSummator.SumList(cast, report => report.Table12Bottom),
                                 Table13 = ReportsSummator.SumList(cast, report => report.Table13),
                                 Razdel2 = ReportsSummator.SumList(cast, report => report.Razdel2),
                                 Razdel3 = ReportsSummator.SumList(cast, report => report.Razdel3),
                                 Razdel4 = ReportsSummator.SumList(cast, report => report.Razdel4),
                                 Razdel422 = ReportsSummator.Sum(cast, report => report.Razdel422),
                                 Razdel5 = ReportsSummator.SumList(cast, report => report.Razdel5),
                                 Razdel516 = ReportsSummator.Sum(cast, report => report.Razdel516),
                                 Razdel7 = ReportsSummator.SumList(cast, report => report.Razdel7),
                                 Razdel8 = ReportsSummator.Sum(cast, report => report.Razdel8),
                                 Razdel9 = ReportsSummator.SumList(cast, report => report.Razdel9),
                                 Razdel10 = ReportsSummator.SumList(cast, report => report.Razdel10),
                                 Razdel423 = ReportsSummator.Sum(cast, report => report.Razdel423)
                             };

        }
    }
}
