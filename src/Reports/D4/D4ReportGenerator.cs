/*
 * Builds a statistics table about school buildings, premises and equipment. It keeps the
 * organisations that have a filled passport and are not in the excluded classes, then produces a
 * fixed sequence of rows. Each row totals a per-organisation value, split by city versus village
 * and by graduation level. DoGenerate stores the filtered list and the study year in fields that
 * every row calculator reads, so Fill only works after both are set. Per-organisation values come
 * from GetPropertyAsDouble, which reads one property record per organisation, type and year. Sum
 * merges several generated reports row by row by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.D4;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;

/// <summary>
/// Здание, помещения и оборудование образовательных учреждений
/// </summary>
namespace DB.Reports.D4
{
    public class D4ReportGenerator : ReportGenerator
    {
        /// <summary>
        /// Source of the property records that GetPropertyAsDouble reads. The getter is private, so
        /// callers can assign it but only this class reads it, and it must be assigned before
        /// DoGenerate runs.
        /// </summary>
        public IOuPropertyDao OuPropertyDao { private get; set; }
        /// <summary>
        /// Year of the current generation: its Id selects property records and its GosReportDate is
        /// the date used for student counts.
        /// </summary>
        private StudyYear studyYear;

        /// <summary>
        /// Filtered organisations of the current generation; every row calculator iterates this
        /// list, and each DoGenerate call replaces it.
        /// </summary>
        private IList<Ou> ouList;


        protected override DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            var report = new D4ReportData {StudyYear = year.ToString()};

            // Keeps an organisation only if its passport is filled and its class is none of Favs,
            // VposNeiroComplex or RetardedDevelopment. MinOborSchool organisations are kept unless
            // their subclass is School.
            ouList = notVerifiedOuList.Where(ou => ou.IsPassportFilled() && 
                                            (ou.Passport.OuClass != OuClass.Favs &&
                                             ou.Passport.OuClass != OuClass.VposNeiroComplex &&
                                             ou.Passport.OuClass != OuClass.RetardedDevelopment &&
                                             (ou.Passport.OuClass != OuClass.MinOborSchool || //либо не общеобразовательное учреждение мин обр РФ
                                             (ou.Passport.OuClass == OuClass.MinOborSchool && // либо общеобразовательное учреждение мин обр РФ, 
                                              ou.Passport.OuSubclass != OuSubclass.School)))) // но не школа (1102 субкласс)                                 
                                          .ToList();    

            // Must be set before Fill, because every row lambda reads studyYear.Id and the student
            // rows read studyYear.GosReportDate.
            studyYear = year;

            // With no organisations left, the report keeps only its StudyYear and its Table stays
            // unassigned; Sum skips reports whose Table is null.
            if (ouList.Count == 0)
            {
                return report;
            }
            
            Fill(report);

            return report;
        }

        /// <summary>
        /// Running row counter, shared by Fill and CalculateValue; each CalculateValue call
        /// advances it by one.
        /// </summary>
        private int lineNumber;

        private void Fill(D4ReportData report)
        {
            // Reset so every generated report numbers its rows from 01 again.
            lineNumber = 0;
            report.Table = new List<D4Line>();
            
            // The order of these Add calls fixes the row numbers. Labels further down cite them:
            // row 41 is the personal computer count and row 45 the Internet-connected count.
            // Inserting or removing a row shifts those references, and it also breaks Sum, which
            // pairs rows by index.
            report.Table.Add(CalcD4Line1("Число школ (ед.)"));
            report.Table.Add(CalcSimpleD4Line("Общая площадь всех помещений (м2)", OuPropertyType.Square));
            report.Table.Add(CalcSimpleD4Line("Количество классных комнат (включая учебные кабинеты и лаборатории) (ед)",
                                              OuPropertyType.ClassroomCount));
            report.Table.Add(CalcSimpleD4Line("их площадь (м2)", OuPropertyType.ClassroomArea));
            report.Table.Add(CalcD4WorkshopsLine("Число школ, не имеющих никаких мастерских (ед)"));
            // The same property feeds two rows: here the count of schools with a nonzero value,
            // and in the next row the summed value itself.
            report.Table.Add(CalcHasPropertyD4Line("Число школ, имеющих автомобили (для учебных целей) (ед)",
                                                   OuPropertyType.BusesForTrainging));
            report.Table.Add(CalcSimpleD4Line("в них автомобилей (шт)",
                                              OuPropertyType.BusesForTrainging));
            report.Table.Add(CalcHasPropertyD4Line("Число школ, имеющих тракторы (для учебных целей) (ед)",
                                                   OuPropertyType.TractorsForTraining));
            report.Table.Add(CalcSimpleD4Line("в них тракторов (шт)",
                                              OuPropertyType.TractorsForTraining));                                     
           
            report.Table.Add(CalcHasPropertyD4Line("Число школ (ед), имеющих физкультурный зал", OuPropertyType.PlayGround));
            report.Table.Add(CalcHasPropertyD4Line("бассейн", OuPropertyType.Swimmingpool));      
            report.Table.Add(CalcHasPropertyD4Line("музей", OuPropertyType.Museum));
            report.Table.Add(CalcHasPropertyD4Line("учебно-опытный участок", OuPropertyType.TrainingGround));
            report.Table.Add(CalcSimpleD4Line("площадь участка (га)", OuPropertyType.TrainingGroundArea));
            report.Table.Add(CalcHasPropertyD4Line("подсобное сельское хозяйство (ед)",
                                                   OuPropertyType.AuxiliaryAgriculture));
            report.Table.Add(CalcSimpleD4Line("площадь хозяйства (га)",
                                              OuPropertyType.AuxiliaryAgricultureArea));

            // With several property types, a school counts once if any of them is nonzero: a
            // cafeteria value of 0 and a buffet value of 5 give 1, not 2.
            report.Table.Add(CalcHasPropertyD4Line("Число школ, имеющих столовую или буфет - всего (ед)",
                                        new List<OuPropertyType>
                                        {OuPropertyType.Cafetria, OuPropertyType.Buffet}));
            report.Table.Add(CalcHasPropertyD4Line("в т. ч. школ, в которых организовано питание в приспособленных помещениях",
                                                   OuPropertyType.DiningRoomAdaptedPlace));
            report.Table.Add(CalcSimpleD4Line("Количество посадочных мест в столовых, буфетах - всего",
                                              OuPropertyType.CafetriaBuffet));
            report.Table.Add(CalcSimpleD4Line("в т. ч. посадочных мест в приспособленных помещениях",
                                              OuPropertyType.DiningRoomAdaptedPlace));
            
            report.Table.Add(CalcSimpleD4Line("Численность обучающихся, пользующихся горячим питанием (чел)", OuPropertyType.HotMealStudentsCount));
            report.Table.Add(CalcSimpleD4Line("Численность обучающихся, имеющих льготное обеспечение горячим питанием (чел)",
                                              OuPropertyType.DiscountStudentsCount));
            
            report.Table.Add(CalcHasPropertyD4Line("Число школ, имеющих библиотеки (книжный фонд) (ед)",
                                                   OuPropertyType.HasLibrary));
            // The factor of 1000 reports thousands: 2500 books become 2.5, since the double value
            // is divided by the int factor.
            report.Table.Add(CalcSimpleD4Line("в них количество книг (включая школьные учебники), брошюр, журналов (тыс. ед.)",
                                              OuPropertyType.LibraryBooksCount, 1000));
            report.Table.Add(CalcSimpleD4Line("в т. ч. школьных учебников (тыс. ед.)", OuPropertyType.SchoolBookCount,
                                              1000));
            report.Table.Add(CalcHasPropertyD4Line("Число школ (ед), требующих капитального ремонта",
                                                   OuPropertyType.BuildingStatus));
            // Follows the matching "has property" row and counts students only in the schools that
            // row counted, as of the state reporting date.
            report.Table.Add(CalcStudyingInLine(OuPropertyType.BuildingStatus, studyYear.GosReportDate));
            report.Table.Add(CalcHasPropertyD4Line("находящихся в аварийном состоянии",
                                                   OuPropertyType.BuildingEmergencyStatus));
            report.Table.Add(CalcStudyingInLine(OuPropertyType.BuildingEmergencyStatus, studyYear.GosReportDate));
            report.Table.Add(CalcHasPropertyD4Line("имеющих все виды благоустройства",
                                                   OuPropertyType.BuildingService));
            report.Table.Add(CalcStudyingInLine(OuPropertyType.BuildingService, studyYear.GosReportDate));
            report.Table.Add(CalcHasPropertyD4Line("Число школ, имеющих (ед):\n  водопровод",
                                                   OuPropertyType.Water));
            report.Table.Add(CalcHasPropertyD4Line("центральное отопление",
                                                   OuPropertyType.HasHeating));
            report.Table.Add(CalcHasPropertyD4Line("канализацию",
                                                   OuPropertyType.Sewerage));

            report.Table.Add(CalcHasPropertyD4Line("Число школ, имеющих автотранспортные средства, предназначенные для перевозки учащихся (ед)",
                                                   OuPropertyType.HasBusesForTransport));
            report.Table.Add(CalcSimpleD4Line("Количество автотранспортных средств, предназначенных для перевозки учащихся (шт)",
                                              OuPropertyType.HasBusesForTransport));
            report.Table.Add(CalcSimpleD4Line("в них пассажирских мест (мест)",
                                              OuPropertyType.HasCarPassenserPlaces));
            
            report.Table.Add(CalcHasPropertyD4Line("Число школ, имеющих кабинеты основ информатики и вычислительной техники (ед)",
                                                   OuPropertyType.ComputerClass));
            report.Table.Add(CalcSimpleD4Line("Количество кабинетов основ информатики и вычислительной техники (ед)",
                                              OuPropertyType.ComputerClass));
            report.Table.Add(CalcSimpleD4Line("в них рабочих мест с ЭВМ (мест)", OuPropertyType.ComputerClassWorkplace));
            
            report.Table.Add(CalcSimpleD4Line("Количество персональных ЭВМ (ед)",
                                              OuPropertyType.ComputerCountAll));
            report.Table.Add(CalcSimpleD4Line("из них (из стр. 41): приобретенные за два последних отчетных периода",
                                              OuPropertyType.ComputerCountFresh));
            report.Table.Add(CalcSimpleD4Line("используются в учебных целях",
                                              OuPropertyType.ComputerCountUsed));

            report.Table.Add(CalcSimpleD4Line("Количество персональных ЭВМ в составе локальных вычислительных сетей (из стр. 41) (ед)",
                                              OuPropertyType.ComputerCountInLanCount));
            // Counted by a nonzero HasAccessCount property; row 52 below sums the same property
            // instead of counting schools.
            report.Table.Add(CalcHasPropertyD4Line("Число учреждений, подключенных к сети Интернет (ед) (сумма стр.46,47,48) (сумма стр.49,50)",
                                                   OuPropertyType.HasAccessCount));

            report.Table.Add(CalcHasPropertyD4Line("в том числе (из стр.45) имеют тип подключения: модем",
                                                   OuPropertyType.AccessTypeModem));
            report.Table.Add(CalcHasPropertyD4Line("выделенная линия",
                                                  OuPropertyType.AccessTypeLine));
            report.Table.Add(CalcHasPropertyD4Line("спутниковое",
                                                  OuPropertyType.AccessTypeSputnik));
            report.Table.Add(CalcHasPropertyD4Line("в том числе (из стр.45) имеют скорость подключения: 128 кбит/с и более",
                                                  OuPropertyType.AccessSpeed128));
            report.Table.Add(CalcHasPropertyD4Line("менее 128 кбит/с",
                                                  OuPropertyType.AccessSpeedLess128));

            report.Table.Add(CalcSimpleD4Line("Среднемесячный объем потребляемого трафика (Мбайт)",
                                              OuPropertyType.AccessTrafficVolume));
            report.Table.Add(CalcSimpleD4Line("Количество персональных ЭВМ, подключенных к сети Интернет (ед)(из стр. 41)",
                                              OuPropertyType.HasAccessCount));
            report.Table.Add(CalcHasPropertyD4Line("Количество учреждений, имеющих адреса электронной почты (ед)",
                                               OuPropertyType.EmailContact));

        }
        /// <summary>
        /// Обучающиеся в учреждениях, в которых имеются сведения о здании, помещениях и оборудовании.
        /// </summary>
        /// <param name="date">Дата, на которую считается численность обучающихся</param>
        private D4Line CalcStudyingInLine(OuPropertyType ouPropertyType, DateTime date)
        {
            // For a school whose property value is nonzero, OuDao supplies its student count at
            // the given date; otherwise it contributes 0. The date parameter is used for the
            // count, while studyYear.Id still selects the property record.
            return CalculateValue("в них обучающихся (чел)", ouList, ou => GetPropertyAsDouble(ou.Id, ouPropertyType, studyYear.Id) != 0 ?
                OuDao.GetCountOfStudentsInOu(ou.Id, date) : 0);
        }

        /// <summary>
        /// Число учреждений, не имеющих мастерских
        /// </summary>
        private D4Line CalcD4WorkshopsLine(string lineName)
        {
            Func<Ou, double> calcValue = ou =>
                                             {
                                             // The six property types that count as a workshop of
                                             // any kind.
                                             var workshopTypes = new List<OuPropertyType>
                                                 {OuPropertyType.LearnWorkshop,
                                                     OuPropertyType.InteractiveTrainingWorkshopTrade,
                                                     OuPropertyType.ComplexQualifiedTrainingcenter,
                                                     OuPropertyType.WorkshopGrinding,
                                                     OuPropertyType.WorkshopTuning,
                                                     OuPropertyType.WorkshopWelding};

                                             // The six values are summed and truncated to int, so
                                             // a school counts as 1 only when the truncated total
                                             // is 0. For example, values of 0 and 0.5 give 0.5,
                                             // which truncates to 0, and the school is counted as
                                             // having no workshops.
                                             return (int)workshopTypes.Sum(t => GetPropertyAsDouble(ou.Id, t, studyYear.Id)) == 0 ? 1 : 0;
                                           };
            return CalculateValue(lineName, ouList, calcValue);
        }
        private D4Line CalcHasPropertyD4Line(string lineName, OuPropertyType ouPropertyType)
        {
            // Wraps the single type in a list so both overloads share the any-nonzero rule.
            return CalcHasPropertyD4Line(lineName, new List<OuPropertyType> {ouPropertyType});
        }

        /// <summary>
        /// Стркоки, в которых требуется посчитать кол-во учереждений, у которых имеется свойство
        /// </summary>
        private D4Line CalcHasPropertyD4Line(string lineName, IList<OuPropertyType> ouPropertyTypes)
        {
            // Yields 1 per school when at least one listed property is nonzero, else 0; summed in
            // CalculateValue, this becomes a count of schools per group.
            return CalculateValue(lineName, ouList, ou => ouPropertyTypes.Select(t => GetPropertyAsDouble(ou.Id, t, studyYear.Id) != 0).Any(t => t) ? 1 : 0);        
        }

        private D4Line CalcSimpleD4Line(string lineName, OuPropertyType ouPropertyType)
        {
            // Factor 1 leaves the property value unchanged.
            return CalcSimpleD4Line(lineName, ouPropertyType, 1);
        }
        
        private D4Line CalcSimpleD4Line(string lineName, OuPropertyType ouPropertyType, int factor)
        {
            // Adds each school's raw property value scaled by the factor; missing properties
            // contribute 0.
            return CalculateValue(lineName, ouList, ou => GetPropertyAsDouble(ou.Id, ouPropertyType, studyYear.Id) / factor);
        }

        private D4Line CalcD4Line1(string lineName)
        {
            // Every filtered school contributes 1, so row 01 is the number of schools per group.
            return CalculateValue(lineName, ouList, ou => 1);
        }


        public D4Line CalculateValue(string lineName, IList<Ou> ous, Func<Ou, double> calcValue)
        {
            // Incremented before use, so the first row of a report gets number 1, shown as "01".
            lineNumber++;

            // PadLeft pads single-digit numbers to two characters ("7" becomes "07"), while
            // numbers from 10 up stay as they are.
            var ouLine = new D4Line
                             {
                                 LineNumber = lineNumber.ToString().PadLeft(2, '0'),
                                 Name = lineName,
                                 City = new D4SchoolStat(),
                                 Village = new D4SchoolStat(),
                                 CityAndVillage = new D4SchoolStat()
                             };

            foreach (var ou in ous)
            {
                // City schools add to the City column and all others to Village.
                var schoolStat = ou.IsCitySchool ? ouLine.City : ouLine.Village;
                // Only NONE, NINE and ELEVEN map to beginner, basic and full schools; any other
                // SchoolType value adds nothing and calcValue is not called for that school.
                switch (ou.SchoolType)
                {
                    case SchoolGraduateType.NONE:
                        schoolStat.BeginnerSchools += calcValue(ou);
                        break;
                    case SchoolGraduateType.NINE:
                        schoolStat.BasicSchools += calcValue(ou);
                        break;
                    case SchoolGraduateType.ELEVEN:
                        schoolStat.FullSchools += calcValue(ou);
                        break;
                }
            }

            // The combined column is derived after the loop as City plus Village per level. With 3
            // city and 2 village beginner schools, for example, it gets 5.
            ouLine.CityAndVillage.BeginnerSchools = ouLine.City.BeginnerSchools + ouLine.Village.BeginnerSchools;
            ouLine.CityAndVillage.BasicSchools = ouLine.City.BasicSchools + ouLine.Village.BasicSchools;
            ouLine.CityAndVillage.FullSchools = ouLine.City.FullSchools + ouLine.Village.FullSchools;

            return ouLine;
        }

        private double GetPropertyAsDouble(long ouId, OuPropertyType propType, long studyYearId)
        {
            // Looks up one record per organisation, property type and study year, so each row
            // queries the DAO once per school.
            var ouProperty = OuPropertyDao.GetForOuPropertyType(ouId, propType, studyYearId);

            if (ouProperty != null && ouProperty.OuData != null)
            {
                // A trimmed value of "да" counts as 1. Any other text goes through
                // GetDataAsDouble, and a missing record or missing data counts as 0.
                return ouProperty.OuData.Trim() == "да" ? 1 : ouProperty.GetDataAsDouble();
            }
            return 0;
        }

        public override DtoReport Sum(IList<DtoReport> reports)
        {
            // Requires a non-empty list whose first element is a D4ReportData, since that report
            // supplies StudyYear and the starting table.
            KAssert.IsNotNull(reports);
            KAssert.IsTrue(reports.Count > 0);
            KAssert.IsTrue(reports[0] is D4ReportData);

            var firstReport = (D4ReportData) reports[0];
            // The first table is copied into a new list, so replacing entries in sum.Table leaves
            // the first report's list untouched.
            var sum = new D4ReportData {StudyYear = firstReport.StudyYear, Table = firstReport.Table == null ? null : new List<D4Line>(firstReport.Table)};

            // Each remaining report is combined into the running total in list order.
            foreach (D4ReportData d4 in reports.Skip(1))
            {
                if (d4.Table == null)
                {
                    continue;
                }
                // If every report so far had no table, the first non-null table becomes the
                // starting point instead of being added to nothing.
                if (sum.Table == null)
                {
                    sum.Table = new List<D4Line>(d4.Table);
                    continue;
                }
                // Rows are paired by index through D4Line's + operator, which relies on every
                // report having been built by Fill in the same row order.
                for (int i = 0; i < d4.Table.Count; i++)
                {
                    sum.Table[i] += d4.Table[i];
                }
            }
            return sum;
        }
    }
}
