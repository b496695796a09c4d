/*
 * Builds a three-table statistics report for one study year from school (Ou), class, staff, lesson
 * and property records, and merges several such reports into one. CollectInfo keeps the schools
 * that have filled type data and a study plan for the year. It then fills Table 1, Table 1A and
 * Table 2 in a fixed order and adds two student counts for blind and partially blind schools. For
 * each school, a Fill method computes a line from DAO calls or HQL on the inherited session. It
 * adds that line into every row whose SchoolType check the school passes, so one school can appear
 * in several rows. Sum adds reports together row by row and relies on every report having the same
 * row layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.D9;
using Contracts.DTO.Reports.D9.Table1;
using Contracts.DTO.Reports.D9.Table1A;
using Contracts.DTO.Reports.D9.Table2;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Services;
using Contracts.Services;
using NHibernate;
using Ou = DB.Objects.Ou;
using StudyPlan = DB.Objects.StudyPlan;

namespace DB.Reports.D9
{
    [Serializable]
    public partial class D9ReportGenerator : ReportGenerator
    {
        /// <summary>
        /// These collaborators are set from outside through public setters and read only inside the
        /// class. The ones used by the methods here are called without null checks, so they must be
        /// set before CollectInfo runs.
        /// </summary>
        public IOuPropertyDao OuPropertyDao { private get; set; }

        public IStudyPlanDao StudyPlanDao { private get; set; }

        public ISchoolClassDao SchoolClassDao { private get; set; }

        public IClassComplectDao ClassComplectDao { private get; set; }

        public ISchoolClassService SchoolClassService { private get; set; }

        public IOrderDao OrderDao { private get; set; }

        public IStudentInOuDao StudentInOuDao { private get; set; }

        public IStudentInClassDao StudentInClassDao { private get; set; }

        /// <summary>
        /// Comma-separated numeric ids of five WorkerPosts values, built once. GetStavka splices
        /// this text into an HQL "in (...)" list. The casts to long make each value print as a
        /// number rather than as an enum name.
        /// </summary>
        static readonly string doctJob = string.Format("{0},{1},{2},{3},{4}",
            (long)WorkerPosts.VraSpezialist, (long)WorkerPosts.OptikOkulist,
            (long)WorkerPosts.Stomatolog, (long)WorkerPosts.VraPediatorObshchepraktikSpecial,
            (long)WorkerPosts.Psihiatr);

        /// <summary>
        /// Same form as doctJob, for the five posts that fill the nurse columns of Table 1.
        /// </summary>
        static readonly string nurseJob = string.Format("{0},{1},{2},{3},{4}",
            (long)WorkerPosts.FelsherSpezialist, (long)WorkerPosts.FelsherPediatr, (long)WorkerPosts.ZubnoyFelsher,
            (long)WorkerPosts.FelsherPediatrObshchepraktikSpecial, (long)WorkerPosts.MedSestraVospitatel);

        /// <summary>
        /// Thirteen property types that GetPrihodArray reads in this order. Position i of its
        /// result is taken from Class[i] of Table 1A row 39, so this order must stay aligned with
        /// the 13 class positions that loop walks.
        /// </summary>
        static readonly IList<OuPropertyType> prihods = new List<OuPropertyType>(new[]
        {
            OuPropertyType.PrihodStudying1,
            OuPropertyType.PrihodStudying2,
            OuPropertyType.PrihodStudying3,
            OuPropertyType.PrihodStudying4,
            OuPropertyType.PrihodStudying5,
            OuPropertyType.PrihodStudying6,
            OuPropertyType.PrihodStudying7,
            OuPropertyType.PrihodStudying8,
            OuPropertyType.PrihodStudying9,
            OuPropertyType.PrihodStudying10,
            OuPropertyType.PrihodStudying11,
            OuPropertyType.PrihodStudying12,
            OuPropertyType.PrihodStudying13,
        });

        /// <summary>
        /// Builds the whole report for one year. All three ReportTable entries are always created.
        /// When no school passes the filter, their Lines stay unset and the method returns early;
        /// Sum depends on this to skip empty reports.
        /// </summary>
        public D9Data CollectInfo(IList<Ou> ouList, StudyYear year)
        {
            var result = new D9Data {StudyYear = year.ToDto(), Tables = new List<ReportTable>(
                    new[] {new ReportTable("Таблица 1", "1"), 
                           new ReportTable("Таблица 1а", "1а"), 
                           new ReportTable("Таблица 2", "2")}
                    )
                };

            // Later steps call StudyPlanDao.Get for these schools and use the plan without a null
            // check, so the study plan test here guards them.
            var schools = ouList.Where(t => !SchoolType.NotFilled(t) && StudyPlanDao.IsStudyPlanExist(t.Id, year.Id)).ToList();
            if (schools.Count == 0) return result;
            // Order matters. FillTable1Part1 and FillTable1APart1 create the Lines lists of tables
            // 0 and 1, and the calls after each of them append to those lists. The rows end up as
            // 01–26 in Table 1, 27–51 in Table 1A and 01–35 in Table 2.
            FillTable1Part1(result, schools, year);
            FillTable1RetardedClasses(result, schools);
            FillTable1ForestSchools(result, schools, year);

            FillTable1APart1(result, schools, year);
            FillTable1AClasses(result, schools, year);
            FillTable1AForestSchools(result, schools, year);

            FillTable2(result, schools, year);
            // Runs last and reads result.StudyYear, which was set when result was created.
            FillBlinds(result, schools);
            return result;
        }

        /// <summary>
        /// Counts students on the report date who sit in a class of the opposite vision kind.
        /// Partially blind classes in blind schools go to one total, and blind classes in partially
        /// blind schools go to the other. A school flagged both ways can add to both totals. Both
        /// counters are reset first, so calling this twice does not double them.
        /// </summary>
        private void FillBlinds(D9Data result, IList<Ou> ous)
        {
            result.partiallyBlindInBlindSchools = 0;
            result.blindInPartiallyBlindSchools = 0;          
            var isBlind = false;
            var isPartiallyBlind = false;
            foreach (var ou in ous)
            {
                // Both flags are set again for each school, so a value from the previous school
                // never carries over.
                isBlind = SchoolType.IsForBlind(ou);
                isPartiallyBlind = SchoolType.IsForPartiallyBlind(ou);
                if (isBlind || isPartiallyBlind)
                {
                    var studyPlan = StudyPlanDao.Get(ou.Id, result.StudyYear.Id);
                    var classes = SchoolClassDao.GetClassesByStudyPlan(studyPlan.Id);
                    foreach (var schoolClass in classes)
                    {
                        if (isBlind && schoolClass.CorrectionType == CorrectionClassType.ClassForPartiallyBlind)
                        {
                            // The count date is GosReportDate of the plan's own study year, the
                            // same date the other tables count by.
                            result.partiallyBlindInBlindSchools += SchoolClassDao.GetStudentCount(
                                schoolClass.Id, studyPlan.StudyYear.GosReportDate);
                        }
                        if (isPartiallyBlind && schoolClass.CorrectionType == CorrectionClassType.ClassForBlind)
                        {
                            result.blindInPartiallyBlindSchools += SchoolClassDao.GetStudentCount(
                                schoolClass.Id, studyPlan.StudyYear.GosReportDate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds Table 2, rows 01–35. Each row gets a cell object that yields one school's value.
        /// That value is summed over two groups: schools of any of the nine listed types, and
        /// orphan schools. A school of both kinds is counted in both columns.
        /// </summary>
        private void FillTable2(D9Data result, IList<Ou> ous, StudyYear studyYear)
        {
            var showingSchools = ous.Where(ou => SchoolType.IsForBlind(ou) ||
                                                  SchoolType.IsForDeaf(ou) ||
                                                  SchoolType.IsForMentallyRetarded(ou) ||
                                                  SchoolType.IsForNotWalking(ou) ||
                                                  SchoolType.IsForPartiallyBlind(ou) ||
                                                  SchoolType.IsForPartiallyDeaf(ou) ||
                                                  SchoolType.IsForPsychoRetarded(ou) ||
                                                  SchoolType.IsForSpeechDefected(ou) ||
                                                  SchoolType.IsForHomeTeaching(ou)).ToList();
        
            // Method group form: each Ou is passed straight to IsForOrphan.
            var orphanSchools = ous.Where(SchoolType.IsForOrphan).ToList();

            // Replaces any earlier list, so Table 2 is rebuilt from scratch on every call.
            result.Tables[2].Lines = new List<ReportLine>();
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Число учреждений (ед.), имеющих :\n физкультурный зал", "01", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.SportsHall, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("столовую", "02", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.Cantine, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("подсобное сельское хозяйство", "03", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.SubsidiaryFarm, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("библиотеку", "04", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.Biblioteka, OuPropertyDao)));
            // Row 05 is the only row built with SummAndDivideCell, and it is given the divisor
            // 1000.
            result.Tables[2].Lines.Add(CalulateD9Table2Line("в них книг, брошюр и журналов (тыс. единиц)", "05", showingSchools, orphanSchools, new SummAndDivideCell(result.StudyYear.Id, OuPropertyType.BookAmount, OuPropertyDao, 1000)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Число учреждений (ед.), требующих :\n капитального ремонта", "06", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.RepairInNextYear, OuPropertyDao)));
            // Rows 07, 09 and 11 read the property of the row just above them (06, 08 and 10).
            // They use StudyingInCell, which is also given OuDao and the report date.
            result.Tables[2].Lines.Add(CalulateD9Table2Line("в них численность обучающихся (чел.)", "07", showingSchools, orphanSchools, new StudyingInCell(result.StudyYear.Id,  OuPropertyType.RepairInNextYear,  OuPropertyDao, OuDao, studyYear.GosReportDate)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("находящихся в аварийном состоянии", "08", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.UnsafeForWork, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("в них численность обучающихся (чел.)", "09", showingSchools, orphanSchools, new StudyingInCell(result.StudyYear.Id, OuPropertyType.UnsafeForWork, OuPropertyDao, OuDao, studyYear.GosReportDate)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("имеющих все виды благоустройства", "10", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.LivingConditions, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("в них численность обучающихся (чел.)", "11", showingSchools, orphanSchools, new StudyingInCell(result.StudyYear.Id, OuPropertyType.LivingConditions, OuPropertyDao, OuDao, studyYear.GosReportDate)));


            result.Tables[2].Lines.Add(CalulateD9Table2Line("Число учреждений (ед.), имеющих :\n водопровод", "12", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.Water, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("центральное отопление", "13", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.Heating, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("канализацию", "14", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.Sewerage, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Численность обучающихся, пользующихся горячим питанием (чел)", "15", showingSchools, orphanSchools, new SummCell(result.StudyYear.Id, OuPropertyType.HotEatCount, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Численность обучающихся, имеющих льготное обеспечение горячим питанием (чел)", "16", showingSchools, orphanSchools, new SummCell(result.StudyYear.Id, OuPropertyType.OuPropBeneficialFoodCount, OuPropertyDao)));
            // Rows 17 and 18 read the same property through different cells, HasPropertyCell and
            // SummCell. Rows 27 and 34 do the same with InternetConnectedCount.
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Число учреждений, имеющих автотранспортные средства для перевозки учащихся (ед)", "17", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.CarToleranceCount, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Количество автотранспортных средств, предназначенных для перевозки учащихся (шт)", "18", showingSchools, orphanSchools, new SummCell(result.StudyYear.Id, OuPropertyType.CarToleranceCount, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("в них пассажирских мест (мест)", "19", showingSchools, orphanSchools, new SummCell(result.StudyYear.Id, OuPropertyType.CarPassengerPlaces, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Число учреждений, имеющих кабинеты основ информатики и вычислительной техники (ед)", "20", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.InformatikaLabCount, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Количество кабинетов основ информатики и вычислительной техники (ед)", "21", showingSchools, orphanSchools, new SummCell(result.StudyYear.Id, OuPropertyType.InformatikaLabCount, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("в них рабочих мест с ЭВМ (мест)", "22", showingSchools, orphanSchools, new SummCell(result.StudyYear.Id, OuPropertyType.PlacesInLab, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Количество персональных ЭВМ (ед)", "23", showingSchools, orphanSchools, new SummCell(result.StudyYear.Id, OuPropertyType.PCCount, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("из них (из стр. 23):приобретенные за два последних отчетных периода", "24", showingSchools, orphanSchools, new SummCell(result.StudyYear.Id, OuPropertyType.PCInLast2Years, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("используются в учебных целях", "25", showingSchools, orphanSchools, new SummCell(result.StudyYear.Id, OuPropertyType.PCInTeaching, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Количество персональных ЭВМ в составе локальных вычислительных сетей (из стр. 23) (ед)", "26", showingSchools, orphanSchools, new SummCell(result.StudyYear.Id, OuPropertyType.PCsInLSPCount, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Число учреждений, подключенных к сети Интернет (ед) (сумма стр.28,29,30) (сумма стр.31,32)", "27", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.InternetConnectedCount, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("в том числе (из стр.27) имеют тип подключения:модем", "28", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.InternetTypeModem, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("выделенная линия", "29", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.InternetTypeDirect, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("спутниковое", "30", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.InternetTypeSatellite, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("в том числе (из стр.27) имеют скорость подключения:128 кбит/с и более", "31", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.InternetSpeed128kbitsOrMore, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("менее 128 кбит/с", "32", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.InternetSpeedLessThan128kbits, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Среднемесячный объем потребляемого трафика (Мбайт)", "33", showingSchools, orphanSchools, new SummCell(result.StudyYear.Id, OuPropertyType.InternetAvaregeTraffic, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Количество персональных ЭВМ, подключенных к сети Интернет (ед) (из стр. 23)", "34", showingSchools, orphanSchools, new SummCell(result.StudyYear.Id, OuPropertyType.InternetConnectedCount, OuPropertyDao)));
            result.Tables[2].Lines.Add(CalulateD9Table2Line("Количество учреждений, имеющих адреса электронной почты (ед)", "35", showingSchools, orphanSchools, new HasPropertyCell(result.StudyYear.Id, OuPropertyType.EmailProvided, OuPropertyDao)));
        }

        /// <summary>
        /// Asks the cell for each school's value and sums each column, so an empty school list
        /// gives 0 for that column. A school in both lists is asked twice, once per column.
        /// </summary>
        private static D9Table2Line CalulateD9Table2Line(string name, string number, IList<Ou> schools, IList<Ou> orphanSchools, D9Cell cell)
        {
            return new D9Table2Line
            {
                Name = name,
                LineNumber = number,
                AllOu = schools.Sum(t=>cell.GetValue(t)),
                OrphanOu = orphanSchools.Sum(t=>cell.GetValue(t)),
            };
        }


        /// <summary>
        /// Appends Table 1 rows 20–26. Forest schools go to row 20. Schools of class LTU with one
        /// of three Ressort subclasses go to rows 22–24. Deviant schools go to rows 25–26. Every
        /// line here comes from CreateForestLine, so HasInternats is false both for the rows and
        /// for each school's computed line.
        /// </summary>
        private void FillTable1ForestSchools(D9Data result, IList<Ou> ous, StudyYear studyYear)
        {
            var forestSchools = CreateForestLine("Санаторно-лесные школы", "20");
            var forForestChildrenLine = CreateForestLine("в том числе для детей и подростков с малыми и затухающими формами  туберкулеза", "21");
            var resortLine = CreateForestLine("Санаторные школы-интернаты для детей с различными заболеваниями (длительно болеющих)", "22");
            var forScoliosis = CreateForestLine("в том числе: \n для детей, больных сколиозом", "23");
            var forMentallyRetarded = CreateForestLine("для детей с умственной отсталостью", "24");
            var forDeviant = CreateForestLine("Учебно-воспитательные учреждения для детей с девиантным поведением", "25");
            var forDeviantFromVillage = CreateForestLine("их них в сельской местности", "26");
            result.Tables[0].Lines.Add(forestSchools);
            result.Tables[0].Lines.Add(forForestChildrenLine);
            result.Tables[0].Lines.Add(resortLine);
            result.Tables[0].Lines.Add(forScoliosis);
            result.Tables[0].Lines.Add(forMentallyRetarded);
            result.Tables[0].Lines.Add(forDeviant);
            result.Tables[0].Lines.Add(forDeviantFromVillage);

            // calculated is declared outside the loop. It is set at the first matching school and
            // stays set for all later schools, so every later school's line comes only from the
            // call at the top of the loop.
            var calculated = false;
            foreach (var ou in ous)
            {
                // Each school gets a freshly computed line, even one that matches no row below, so
                // the per-school queries of CalculateTable1Line run for every school.
                var res = CalculateTable1ForestLine(result, ou, studyYear);
                if (SchoolType.IsForestSchool(ou))
                {
                    if (!calculated)
                    {
                        calculated = true;
                        res = CalculateTable1ForestLine(result, ou, studyYear);
                    }
                    forestSchools.AddLine(res);
                }

                if (!SchoolType.NotFilled(ou))
                {
                    // Such a school always goes into row 22. RessortShkola also goes into row 24,
                    // and RessortSanatorInternate also into row 23, so these schools are counted
                    // twice in this block.
                    if (ou.Passport.OuClass == OuClass.LTU &&
                        (ou.Passport.OuSubclass == OuSubclass.RessortInternate ||
                        ou.Passport.OuSubclass == OuSubclass.RessortSanatorInternate ||
                        ou.Passport.OuSubclass == OuSubclass.RessortShkola))
                    {
                        if (!calculated)
                        {
                            calculated = true;
                            res = CalculateTable1ForestLine(result, ou, studyYear);                            
                        }
                        resortLine.AddLine(res);
                        if (ou.Passport.OuSubclass == OuSubclass.RessortShkola)
                        {
                            forMentallyRetarded.AddLine(res);
                        }
                        if(ou.Passport.OuSubclass == OuSubclass.RessortSanatorInternate) 
                        {
                            forScoliosis.AddLine(res);
                        }
                    }
                }

                if (SchoolType.IsDeviantSchool(ou))
                {
                    if(!calculated)
                    {
                        calculated = true;
                        res = CalculateTable1ForestLine(result, ou, studyYear);
                    }
                    forDeviant.AddLine(res);
                    // Schools whose passport is not marked as a city also go into the village row
                    // 26.
                    if (!ou.Passport.IsCity)
                    {
                        forDeviantFromVillage.AddLine(res);
                    }
                }
            }
        }

        /// <summary>
        /// Used both for the visible rows and for each school's working line, so both carry
        /// HasInternats false.
        /// </summary>
        private static D9Table1Line CreateForestLine(string name, string number)
        {
            return new D9Table1Line(name, number) { HasInternats = false };
        }

        /// <summary>
        /// Creates the Table 1 line list with rows 01–14. Each school's line is added to every type
        /// row it matches. Row 14 takes orphan schools whether or not they matched a type row,
        /// while rows 10–13 take only schools that entered a type row.
        /// </summary>
        private void FillTable1Part1(D9Data result, IList<Ou> ous, StudyYear studyYear)
        {
            var schoolsForMentallyRetarded = new D9Table1Line("Школы для умственно отсталых детей", "01");
            var schoolsForDeaf = new D9Table1Line("Школы для неслышащих детей", "02");
            var schoolsForPartiallyDeaf = new D9Table1Line("Школы для слабослышащих и позднооглохших детей", "03");
            var schoolsForBlind = new D9Table1Line("Школы для незрячих детей", "04");
            var schoolsForPartiallyBlind = new D9Table1Line("Школы для слабовидящих и поздноослепших детей", "05");
            var schoolsForSpeechDefected = new D9Table1Line("Школы для детей с тяжелыми нарушениями речи", "06");
            var schoolsForNotWalking = new D9Table1Line("Школы для детей с нарушениями опорно-двигательного аппарата", "07");
            var schoolsForPsychoRetarded = new D9Table1Line("Школы для детей с задержкой психического развития", "08");
            // Row 09 switches off the internat, group and class-count columns.
            var schoolsForHomeTeaching = new D9Table1Line("Школы индивидуального обучения на дому для детей-инвалидов", "09") { HasInternats = false, HasGroups = false, HasNumber11Classes = false };
            // The caption of line 10 says it covers lines 01 and 03–09. In the code, any school
            // whose last AddLine of lines 01–09 returns true is added to it.
            var totalSchools = new D9Table1Line("Итого(сумма строк 01,03-09)", "10");
            var totalSchoolsFromVillage = new D9Table1Line("из них в сельской местности", "11");
            // Row 12 keeps the school-number and group columns and drops the internat column. Row
            // 13 drops all three.
            var schoolInternat = new D9Table1Line("Из общего числа (строка 10) школ-интернатов", "12") { HasInternats = false, HasSchoolNumber = true, HasGroups = true };
            var schoolInternatFromVillage = new D9Table1Line("из них: в сельской местности", "13") { HasInternats = false, HasSchoolNumber = false, HasGroups = false };
            var orphanSchools = new D9Table1Line("школ интернатов для детей-сирот", "14") { HasInternats = false, HasSchoolNumber = true, HasGroups = true };
            // This new list is the one that FillTable1RetardedClasses and FillTable1ForestSchools
            // later append to.
            result.Tables[0].Lines = new List<ReportLine>();
            result.Tables[0].Lines.Add(schoolsForMentallyRetarded);
            result.Tables[0].Lines.Add(schoolsForDeaf);
            result.Tables[0].Lines.Add(schoolsForPartiallyDeaf);
            result.Tables[0].Lines.Add(schoolsForBlind);
            result.Tables[0].Lines.Add(schoolsForPartiallyBlind);
            result.Tables[0].Lines.Add(schoolsForSpeechDefected);
            result.Tables[0].Lines.Add(schoolsForNotWalking);
            result.Tables[0].Lines.Add(schoolsForPsychoRetarded);
            result.Tables[0].Lines.Add(schoolsForHomeTeaching);
            result.Tables[0].Lines.Add(totalSchools);
            result.Tables[0].Lines.Add(totalSchoolsFromVillage);
            result.Tables[0].Lines.Add(schoolInternat);
            result.Tables[0].Lines.Add(schoolInternatFromVillage);
            result.Tables[0].Lines.Add(orphanSchools);

            foreach (Ou t in ous)
            {
                bool calced = false;
                // Computed before the type checks, so even a school that ends up in no row costs
                // the full set of queries.
                D9Table1Line res = CalculateTable1Part1Line(result, t, studyYear);

                if (SchoolType.IsForMentallyRetarded(t))
                {
                    calced = schoolsForMentallyRetarded.AddLine(res);
                }

                if (SchoolType.IsForDeaf(t))
                {
                    calced = schoolsForDeaf.AddLine(res);
                }
                if (SchoolType.IsForPartiallyDeaf(t))
                {
                    calced = schoolsForPartiallyDeaf.AddLine(res);
                }

                if (SchoolType.IsForBlind(t))
                {
                    calced = schoolsForBlind.AddLine(res);
                }

                if (SchoolType.IsForPartiallyBlind(t))
                {
                    calced = schoolsForPartiallyBlind.AddLine(res);
                }

                if (SchoolType.IsForSpeechDefected(t))
                {
                    calced = schoolsForSpeechDefected.AddLine(res);
                }

                if (SchoolType.IsForNotWalking(t))
                {
                    calced = schoolsForNotWalking.AddLine(res);
                }

                if (SchoolType.IsForPsychoRetarded(t))
                {
                    calced = schoolsForPsychoRetarded.AddLine(res);
                }
                if (SchoolType.IsForHomeTeaching(t))
                {
                    calced = schoolsForHomeTeaching.AddLine(res);
                }

                // Row 14 is independent of calced, so an orphan school that matches no type row
                // still counts here.
                if (SchoolType.IsForOrphan(t))
                {
                    orphanSchools.AddLine(res);
                }

                // However many type rows a school joined, it reaches rows 10–13 at most once per
                // pass of the loop.
                if (calced)
                {
                    totalSchools.AddLine(res);
                    if (!t.Passport.IsCity)
                    {
                        totalSchoolsFromVillage.AddLine(res);
                    }

                    // Row 12 counts the internat schools among those added to row 10, and row 13
                    // the village ones among them.
                    if (SchoolType.IsInternat(t))
                    {
                        schoolInternat.AddLine(res);
                        if (!t.Passport.IsCity)
                        {
                            schoolInternatFromVillage.AddLine(res);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public entry that fills a fresh line for one school, with every column flag left at its
        /// default.
        /// </summary>
        public D9Table1Line CalculateTable1Part1Line(D9Data result, Ou ou, StudyYear studyYear)
        {
            var res = new D9Table1Line();
            return CalculateTable1Line(result, ou, studyYear, res);
        }

        /// <summary>
        /// Same as CalculateTable1Part1Line, but the working line comes from CreateForestLine and
        /// so has HasInternats false.
        /// </summary>
        private D9Table1Line CalculateTable1ForestLine(D9Data result, Ou ou, StudyYear studyYear)
        {
            var res = CreateForestLine(string.Empty, string.Empty);
            return CalculateTable1Line(result, ou, studyYear, res);
        }

        /// <summary>
        /// Fills line for one school and returns the same object. schoolNumber is set to 1 so that
        /// summing lines counts schools. Teacher, staff, internat and group counts are added to
        /// what the line already holds, while number11Classes is overwritten. It reads
        /// result.StudyYear, so CollectInfo must have set that first.
        /// </summary>
        public D9Table1Line CalculateTable1Line(D9Data result, Ou ou, StudyYear studyYear, D9Table1Line line)
        {
            line.schoolNumber = 1;
            var classes = SchoolClassDao.Get(ou.Id, result.StudyYear.Id);
            // A fresh list for each school. A teacher working in two of this school's correction
            // classes counts once here, but a teacher at two schools counts at each.
            var countedTeachers = new List<long>();
            line.teachers += GetD9TeachersCount(classes, studyYear.GosReportDate, countedTeachers);

            // Doctors and nurses come from stavka records valid on the report date for the job ids
            // in doctJob and nurseJob.
            var stavka = GetStavka(ou, doctJob, studyYear.GosReportDate);
            IncreaseStaff(stavka, ref line.doctorsInStaff, ref line.totalDoctors);

            stavka = GetStavka(ou, nurseJob, studyYear.GosReportDate);
            IncreaseStaff(stavka, ref line.nursesInStaff, ref line.totalNurses);

            var plan = StudyPlanDao.Get(ou.Id, result.StudyYear.Id);
            // The service counts the plan's classes and complects from PreSchool up to Class11.
            line.number11Classes = SchoolClassService.GetClassesAndComplectsCountWithOutCorrByRange(plan.Id, ClassType.PreSchool, ClassType.Class11);

            // Orphan schools count as internats here even when IsInternat is false. The group
            // count is skipped when the school has no NumberOfGroup property.
            if(SchoolType.IsInternat(ou) || SchoolType.IsForOrphan(ou))
            {
                line.internats++;
                var property = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.NumberOfGroup, result.StudyYear.Id);
                if(property != null)
                {
                    line.groups += property.GetDataAsInt();
                }
            }

            return line;
        }

        /// <summary>
        /// Counts teachers who give a Lesson or Individual lesson in a class with a correction type
        /// and who have no lessons in any class without one. countedTeachers is shared with the
        /// caller and grows as teachers are counted, so a teacher already in it is not counted
        /// again. Example: teacher A teaches only correction classes 5 and 6, and teacher B teaches
        /// correction class 5 and ordinary class 7. A is counted once, B not at all, so the result
        /// is 1.
        /// </summary>
        private long GetD9TeachersCount(IList<SchoolClass> classes, DateTime date, List<long> countedTeachers)
        {
            var count = 0;
            foreach (var schoolClass in classes)
            {
                var lessons = GetLessonsForClass(schoolClass, date);
                foreach (var lesson in lessons)
                {
                    if (lesson.Teacher != null)
                    {
                        // The database check runs last, so it is made only for a qualifying lesson
                        // whose teacher is not yet counted. A lesson returned twice for one class
                        // does not change the count.
                        if (schoolClass.CorrectionType.HasValue && IsLessonOrIndividual(lesson, schoolClass)  && !countedTeachers.Contains(lesson.Teacher.Id)
                            && DoesNotHaveOrdinaryClasses(lesson.Teacher, date))
                        {
                            countedTeachers.Add(lesson.Teacher.Id);
                            count ++;
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// True for the two lesson types that count towards correction teachers.
        /// </summary>
        protected static bool IsLessonOrIndividual(Lesson lesson, SchoolClass Class)
        {
            return (lesson.LessonType == LessonType.Lesson || lesson.LessonType == LessonType.Individual);
        }

        /// <summary>
        /// Returns distinct Stavka rows of the school's workers whose job id is in jobList and
        /// whose period covers date, with both ends included by HQL between. jobList goes into the
        /// query text rather than being bound, so it must be a comma-separated list of numbers such
        /// as doctJob or nurseJob.
        /// </summary>
        private IList<Stavka> GetStavka(Ou ou, string jobList, DateTime date)
        {
            string stavkaHql = string.Format(@"select distinct s from
Worker w, Stavka s where w.Ou = :ou and s.Worker = w and s.Job.Id in ({0}) and
:date between s.Period.BeginDate and s.Period.EndDate", jobList);
            var stavkaQuery = session.CreateQuery(stavkaHql);
            stavkaQuery.SetParameter("ou", ou);
            stavkaQuery.SetParameter("date", date);
            return stavkaQuery.List<Stavka>();
        }

        /// <summary>
        /// Adds workers with at least one MainJob record to inStaff, and adds main plus
        /// part-time-only workers to total. Example records: W1 PartTime, W1 MainJob, W2 PartTime,
        /// W2 PartTime, W3 MainJob. W1 and W3 are main and W2 is part-time only, so inStaff grows
        /// by 2 and total by 3.
        /// </summary>
        private static void IncreaseStaff(IList<Stavka> stavka, ref long inStaff, ref long total)
        {
            var OuWorkerIds = new List<long>();
            var Part_Time = new List<long>();
            foreach (var s in stavka)
            {
                // A part-time record is ignored once the worker has a main job, and a main job
                // record removes the worker from the part-time list. As a result the outcome does
                // not depend on record order.
                if (s.JobType == JobType.PartTime && !OuWorkerIds.Contains(s.Worker.Id) &&
                    !Part_Time.Contains(s.Worker.Id))
                {
                    Part_Time.Add(s.Worker.Id);
                }
                if (s.JobType == JobType.MainJob)
                {
                    if (Part_Time.Contains(s.Worker.Id))
                    {
                        Part_Time.Remove(s.Worker.Id);
                    }
                    if (!OuWorkerIds.Contains(s.Worker.Id))
                    {
                        OuWorkerIds.Add(s.Worker.Id);
                    }
                }
            }
            inStaff += OuWorkerIds.Count;
            // total receives the part-time count plus inStaff after its increase. The lines passed
            // in by CalculateTable1Line are new, so inStaff starts at 0 and total grows by main
            // plus part-time workers.
            total += Part_Time.Count + inStaff;
        }

        /// <summary>
        /// Appends Table 1 rows 15–19 for correction classes in schools that are not correction
        /// schools. Each class becomes its own line with a teacher count and a class count of 0 or
        /// 1. That line goes into the matching kind row and, if it entered one, into row 15 and the
        /// village row 16.
        /// </summary>
        private void FillTable1RetardedClasses(D9Data result, IList<Ou> ous)
        {
            var schoolWithClasses = CreateTable1ClassLine("Специальные (коррекционные) классы для детей с отклонениями в развитии, организованные при дневных обще-образовательных учреждениях (школах и школах-интернатах)", "15");
            var schoolWithClassesFromVillage = CreateTable1ClassLine("из них в сельской местности", "16");
            var forMentallyRetarded = CreateTable1ClassLine("(из стр. 15) классы для умственно отсталых детей", "17");
            var forPsychoRetarded = CreateTable1ClassLine("(из стр. 15) классы для детей c задержкой психического развития", "18");
            var forPhysicallyRetarded = CreateTable1ClassLine("(из стр. 15) классы для детей c недостатками физического развития", "19");

            result.Tables[0].Lines.Add(schoolWithClasses);
            result.Tables[0].Lines.Add(schoolWithClassesFromVillage);
            result.Tables[0].Lines.Add(forMentallyRetarded);
            result.Tables[0].Lines.Add(forPsychoRetarded);
            result.Tables[0].Lines.Add(forPhysicallyRetarded);

            foreach (var ou in ous.Where(ou => !ou.IsCorrectionSchool))
            {
                // Both lists belong to one school. countedTeachers keeps a teacher counted once
                // across this school's classes, and physic remembers the complects already
                // counted.
                var countedTeachers = new List<long>();
                var physic = new List<ClassComplect>();
                var studyPlan = StudyPlanDao.Get(ou.Id, result.StudyYear.Id);
                var classes = SchoolClassDao.GetClassesWithBadHealth(ou.Id, true, true, true, false, result.StudyYear.Id);
                // Complects here span PreSchool to Class12, one bound wider than the Class11 bound
                // used in CalculateTable1Line.
                var complects = ClassComplectDao.Get(studyPlan.Id, ClassType.PreSchool, ClassType.Class12);
                foreach (var studentClass in classes)
                {
                    var count11 = true;
                    // Classes merged into one complect count as one class. For example, classes 2a
                    // and 3a in the same complect give 1 and 0, while a class in no complect
                    // always gives 1.
                    var complect = complects.FirstOrDefault(t => t.Classes.Contains(studentClass));
                    if (complect != null)
                    {
                        if (physic.Contains(complect))
                        {
                            count11 = false;
                        }
                        else
                        {
                            physic.Add(complect);
                        }
                    }
                    var added = false;
                    var line = CreateTable1ClassLine(string.Empty, string.Empty);
                    // Teachers are counted for this class alone, but countedTeachers carries over
                    // from the school's earlier classes.
                    line.teachers = GetD9TeachersCount(new []{studentClass}.ToList(), studyPlan.StudyYear.GosReportDate, countedTeachers);
                    line.number11Classes = count11 ? 1 : 0;

                    // The checks run in the order physical, psycho, mental. A class matching
                    // several kinds joins each matching row, and added holds only the last AddLine
                    // result.
                    if (studentClass.CorrectionType.HasValue && studentClass.CorrectionType.Value.IsPhysicallyRetarded())
                    {
                        added = forPhysicallyRetarded.AddLine(line);
                    }

                    if (studentClass.CorrectionType.HasValue && studentClass.CorrectionType.Value.IsPshycoRetarded())
                    {
                        added = forPsychoRetarded.AddLine(line);
                    }

                    if (studentClass.CorrectionType.HasValue && studentClass.CorrectionType.Value.IsMentallyRetarded())
                    {
                        added = forMentallyRetarded.AddLine(line);
                    }

                    // Rows 15 and 16 receive the class line once, however many kind rows it
                    // joined.
                    if(added)
                    {
                        schoolWithClasses.AddLine(line);

                        if (!ou.Passport.IsCity)
                        {
                            schoolWithClassesFromVillage.AddLine(line);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Class rows fill only teachers and number11Classes, so the staff, group, internat and
        /// school-number flags are set false. Each class's working line gets the same settings.
        /// </summary>
        private static D9Table1Line CreateTable1ClassLine(string name, string number)
        {
            return new D9Table1Line(name, number)
                       {
                           HasDoctorsInStaff = false,
                           HasGroups = false,
                           HasInternats = false,
                           HasNursesInStaff = false,
                           HasTotalNurses = false,
                           HasTotalDoctors = false,
                           HasSchoolNumber = false
                       }; 
        }

        /// <summary>
        /// Creates the Table 1A line list with rows 27–39. CalculateTable1ASchoolLine runs at most
        /// once per school, at its first matching type, and that line is shared by every row the
        /// school joins. A school matching no type is skipped without any query.
        /// </summary>
        private void FillTable1APart1(D9Data result, IList<Ou> ous, StudyYear studyYear)
        {
            var schoolsForMentallyRetarded = new D9Table1ALine("Школы для умственно отсталых детей", "27");
            var schoolsForDeaf = new D9Table1ALine("Школы для неслышащих детей", "28");
            var schoolsForPartiallyDeaf = new D9Table1ALine("Школы для слабослышащих и позднооглохших детей", "29");
            var schoolsForBlind = new D9Table1ALine("Школы для незрячих детей *)", "30");
            var schoolsForPartiallyBlind = new D9Table1ALine("Школы для слабовидящих и поздноослепших детей **)", "31");
            var schoolsForSpeechDefected = new D9Table1ALine("Школы для детей с тяжелыми нарушениями речи", "32");
            var schoolsForNotWalking = new D9Table1ALine("Школы для детей c нарушениями опорно-двигательного аппарата", "33");
            var schoolsForPsychoRetarded = new D9Table1ALine("Школы для детей c задержкой психического развития", "34");
            var schoolsForHomeTeaching = new D9Table1ALine("Школы индивидуального обучения на дому для детей-инвалидов", "35") { InvalidsNeeded = false, PrihodStudyingNeeded = false, OrphansNeeded = false, StudyingInInternatNeeded = false };
            var totalSchoolsForRetarded = new D9Table1ALine("Итого(сумма строк 27,29-36)", "36");
            var totalSchoolsForRetardedFromVillage = new D9Table1ALine("из них в сельской местности", "37");
            // Row 38 takes only schools that are both for mentally retarded children and for
            // orphans.
            var schoolInternatForOrphan = new D9Table1ALine("в том числе школы-интернаты для детей-сирот", "38") { MentallyRetardedNeeded = false};
            var schoolsInternatForRetarded = new D9Table1ALine("Из общего числа обучающихся (строка 37) воспитанников школ-интернатов (без приходящих)", "39")
            {
                OrphansNeeded = false,
                InvalidsNeeded = false,
                PrihodStudyingNeeded = false,
                StudyingInInternatNeeded = false,
                TotalGraduatedNeeded = false
            };
            result.Tables[1].Lines = new List<ReportLine>();
            result.Tables[1].Lines.Add(schoolsForMentallyRetarded);
            result.Tables[1].Lines.Add(schoolsForDeaf);
            result.Tables[1].Lines.Add(schoolsForPartiallyDeaf);
            result.Tables[1].Lines.Add(schoolsForBlind);
            result.Tables[1].Lines.Add(schoolsForPartiallyBlind);
            result.Tables[1].Lines.Add(schoolsForSpeechDefected);
            result.Tables[1].Lines.Add(schoolsForNotWalking);
            result.Tables[1].Lines.Add(schoolsForPsychoRetarded);
            result.Tables[1].Lines.Add(schoolsForHomeTeaching);
            result.Tables[1].Lines.Add(totalSchoolsForRetarded);
            result.Tables[1].Lines.Add(totalSchoolsForRetardedFromVillage);
            result.Tables[1].Lines.Add(schoolInternatForOrphan);
            result.Tables[1].Lines.Add(schoolsInternatForRetarded);
            foreach (Ou t in ous)
            {
                // res stays null and added stays false when no type matches, so nothing is added
                // for such a school.
                D9Table1ALine res = null;
                var added = false;
                if (SchoolType.IsForMentallyRetarded(t))
                {
                    res = CalculateTable1ASchoolLine(result, t, studyYear);
                    added = true;
                    schoolsForMentallyRetarded.AddLine(res);
                    if (SchoolType.IsForOrphan(t))
                    {
                        schoolInternatForOrphan.AddLine(res);
                    }
                }

                if (SchoolType.IsForDeaf(t))
                {
                    if (!added)
                    {
                        res = CalculateTable1ASchoolLine(result, t, studyYear);                        
                    }
                    added = true;
                    schoolsForDeaf.AddLine(res);
                }
                if (SchoolType.IsForPartiallyDeaf(t))
                {
                    if(!added)
                    {
                        res = CalculateTable1ASchoolLine(result, t, studyYear);                        
                    }
                    added = true;
                    schoolsForPartiallyDeaf.AddLine(res);
                }

                if (SchoolType.IsForBlind(t))
                {
                    if(!added)
                    {
                        res = CalculateTable1ASchoolLine(result, t, studyYear);    
                    }
                    added = true;
                    schoolsForBlind.AddLine(res);
                }

                if (SchoolType.IsForPartiallyBlind(t))
                {
                    if(!added)
                    {
                        res = CalculateTable1ASchoolLine(result, t, studyYear);      
                    }
                    added = true;
                    schoolsForPartiallyBlind.AddLine(res);
                }

                if (SchoolType.IsForSpeechDefected(t))
                {
                    if(!added)
                    {
                        res = CalculateTable1ASchoolLine(result, t, studyYear);  
                    }
                    added = true;
                    schoolsForSpeechDefected.AddLine(res);
                }

                if (SchoolType.IsForNotWalking(t))
                {
                    if(!added)
                    {
                        res = CalculateTable1ASchoolLine(result, t, studyYear);  
                    }
                    added = true;
                    schoolsForNotWalking.AddLine(res);
                }

                if (SchoolType.IsForPsychoRetarded(t))
                {
                    if(!added)
                    {
                        res = CalculateTable1ASchoolLine(result, t, studyYear);  
                    }
                    added = true;
                    schoolsForPsychoRetarded.AddLine(res);
                }
                if (SchoolType.IsForHomeTeaching(t))
                {
                    if(!added)
                    {
                        res = CalculateTable1ASchoolLine(result, t, studyYear);  
                    }
                    added = true;
                    schoolsForHomeTeaching.AddLine(res);
                }

                if (added)
                {
                    // Rows 36 and 37 receive the school line once, however many type rows it
                    // joined.
                    totalSchoolsForRetarded.AddLine(res);
                    if (!t.Passport.IsCity)
                    {
                        totalSchoolsForRetardedFromVillage.AddLine(res);
                    }

                    // Row 39 first takes the whole school line. It then removes this school's 13
                    // values from GetPrihodArray from its class positions.
                    if (SchoolType.IsInternat(t))
                    {
                        schoolsInternatForRetarded.AddLine(res);
                        var prihod = GetPrihodArray(t.Id, result.StudyYear.Id);
                        // Both totals are rebuilt from row 39's Class positions after the
                        // subtraction. studyingInInternat becomes the sum of all 13 positions so
                        // far, and prihodStudying stays 0. Example: a school adds 20 to Class[0]
                        // and its first value is 5, so row 39 keeps 15 there. The loop expects
                        // Class to have at least 13 positions.
                        schoolsInternatForRetarded.prihodStudying = 0;
                        schoolsInternatForRetarded.studyingInInternat = 0;
                        for (var i = 0; i < 13; i++)
                        {
                            schoolsInternatForRetarded.Class[i] -= prihod[i];
                            schoolsInternatForRetarded.studyingInInternat += schoolsInternatForRetarded.Class[i];
                        }
                        // For a school for mentally retarded children, the summed values are also
                        // taken off mentallyRetarded.
                        if (SchoolType.IsForMentallyRetarded(t))
                            schoolsInternatForRetarded.mentallyRetarded -= prihod.Sum();
                    }
                }
            }
        }

        /// <summary>
        /// Returns students whose class record has the given class type, whose entry order belongs
        /// to this school, and whose period covers date.
        /// </summary>
        private IList<Student> GetStudentsForClass(ClassType classType, DateTime date, Ou ou)
        {
            var stClassHql = @"select sic.Student
from StudentInClass sic
where sic.ClassType=:cType
and sic.OrderIn.OrderInfo.Ou.Id=:ouId
and :date between sic.Period.BeginDate and sic.Period.EndDate";
            var stClassQuery = session.CreateQuery(stClassHql);
            stClassQuery.SetParameter("cType", classType);
            stClassQuery.SetParameter("date", date);
            stClassQuery.SetParameter("ouId", ou.Id);
            return stClassQuery.List<Student>();
        }

        /// <summary>
        /// True when the student's last class has a correction type that passes filter, or any
        /// correction type when filter is null. LastClass is used when it is set, and a LastClass
        /// without a correction type gives false without any lookup. Only when LastClass is null is
        /// the last class found through StudentInClassDao.
        /// </summary>
        private bool FromCorrectionClass(StudentInOu sto, Predicate<CorrectionClassType> filter)
        {
            if (sto.LastClass != null)
            {
                if (sto.LastClass.CorrectionType.HasValue)
                {
                    if (filter != null)
                    {
                        return filter(sto.LastClass.CorrectionType.Value);
                    }
                    return true;
                }
                return false;
            }

            var stClass = StudentInClassDao.GetStudentForLastDate(sto.Student.Id);
            if (stClass != null && stClass.SchoolClass != null && stClass.SchoolClass.CorrectionType.HasValue)
            {
                if (filter != null)
                {
                    return filter(stClass.SchoolClass.CorrectionType.Value);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the 13 prihods properties for the school and year as ints, in prihods order, with
        /// one query each. A missing property gives 0, so the list always has 13 entries.
        /// </summary>
        public IList<int> GetPrihodArray(long ouId, long studyYearId)
        {
            return prihods.Select(t =>
            {
                var property = OuPropertyDao.GetForOuPropertyType(ouId, t, studyYearId);
                if (property == null) return 0;
                return property.GetDataAsInt();
            }).ToList();
        }

        /// <summary>
        /// Appends Table 1A rows 40–44. Only schools that are not correction schools and have at
        /// least one correction class in the year are used. FillClasses runs once per kind row, and
        /// each call also gets rows 40 and 41.
        /// </summary>
        private void FillTable1AClasses(D9Data result,
            IList<Ou> ous,
            StudyYear studyYear)
        {
            var res = new D9Table1ALine("Специальные (коррекционные) классы для детей с отклонениями в развитии, организованные при дневных обще-образовательных учреждениях (школах и школах-интернатах)", "40");
            var resVillage = new D9Table1ALine("из них в сельской местности", "41");
            var res1 = new D9Table1ALine("(из строки 40) классы для умственно-отсталых детей", "42");
            var res2 = new D9Table1ALine("(из строки 40) классы для детей c задержкой психического развития", "43");
            var res3 = new D9Table1ALine("(из строки 40) классы для детей с недостатками физического развития", "44");

            result.Tables[1].Lines.Add(res);
            result.Tables[1].Lines.Add(resVillage);
            result.Tables[1].Lines.Add(res1);
            result.Tables[1].Lines.Add(res2);
            result.Tables[1].Lines.Add(res3);

            foreach (
                var ou in ous.Where(ou => !ou.IsCorrectionSchool && HasCorrectionClasses(ou, result.StudyYear.Id)))
            {
                // The single true flag pairs with res1 (row 42) here, res2 (row 43) in the next
                // call and res3 (row 44) in the last.
                FillClasses(ou, false, true, false, res, resVillage, res1, result, studyYear);
                FillClasses(ou, false, false, true, res, resVillage, res2, result, studyYear);
                FillClasses(ou, true, false, false, res, resVillage, res3, result, studyYear);
            }
        }

        /// <summary>
        /// Counts the school's classes in the year's study plan that have a non-null
        /// CorrectionType. Convert.ToInt32 accepts whatever numeric type the count query returns.
        /// </summary>
        private bool HasCorrectionClasses(Ou ou, long yearId)
        {
            var count = session.CreateQuery("select count(cl.Id) \r\n                 from SchoolClass cl, StudyPlan p\r\n                 where p.StudyYear.Id=:yearId and p.Ou = :school and cl.StudyPlan=p \r\n                 and cl.CorrectionType is not null").SetParameter("yearId", yearId).SetParameter("school", ou).UniqueResult();
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// The forest, resort and deviant rows of Table 1A switch off the mentally retarded,
        /// orphan, prihod and internat columns.
        /// </summary>
        private static D9Table1ALine CreateTable1AForestSchoolLine(string name, string number)
        {
            return new D9Table1ALine(name, number)
                       {
                           MentallyRetardedNeeded = false,
                           OrphansNeeded = false,
                           PrihodStudyingNeeded = false,
                           StudyingInInternatNeeded = false
                       };
        }

        /// <summary>
        /// Appends Table 1A rows 45–51 using the same school rules as Table 1 rows 20–26. Each
        /// school's line comes from CalculateTable1ASchoolLine and is computed only at the school's
        /// first matching rule.
        /// </summary>
        private void FillTable1AForestSchools(D9Data result, IList<Ou> ous, StudyYear studyYear)
        {
            var forest = CreateTable1AForestSchoolLine("Санаторно-лесные школы", "45");
            var forForest = CreateTable1AForestSchoolLine("в том числе для детей и подростков с малыми и затухающими формами туберкулеза", "46");
            var resort = CreateTable1AForestSchoolLine("Cанаторные школы-интернаты для детей различными заболеваниями (длительно болеющих)", "47");
            var scoliosis = CreateTable1AForestSchoolLine("в том числе : \n для детей, больных сколиозом", "48");
            var mentallyRetarded = CreateTable1AForestSchoolLine("для детей с умственной отсталостью", "49");
            var deviant = CreateTable1AForestSchoolLine("Учебно-воспитательные учреждения для детей с девиантным поведением", "50");
            var deviantFromVillage = CreateTable1AForestSchoolLine("в том числе в сельской местности", "51");
            result.Tables[1].Lines.Add(forest);
            result.Tables[1].Lines.Add(forForest);
            result.Tables[1].Lines.Add(resort);
            result.Tables[1].Lines.Add(scoliosis);
            result.Tables[1].Lines.Add(mentallyRetarded);
            result.Tables[1].Lines.Add(deviant);
            result.Tables[1].Lines.Add(deviantFromVillage);

            foreach (var ou in ous)
            {
                D9Table1ALine res = null;
                // added is reset for each school, so a school matching both the forest rule and
                // the resort rule shares one computed line.
                var added = false;
                if (SchoolType.IsForestSchool(ou))
                {
                    if(!added)
                    {
                        res = CalculateTable1ASchoolLine(result, ou, studyYear);
                        added = true;
                    }
                    forest.AddLine(res);
                }

                if (!SchoolType.NotFilled(ou))
                {
                    // Same class and subclass test as in FillTable1ForestSchools, so these schools
                    // also appear twice in this block.
                    if (ou.Passport.OuClass == OuClass.LTU &&
                        (ou.Passport.OuSubclass == OuSubclass.RessortInternate ||
                        ou.Passport.OuSubclass == OuSubclass.RessortSanatorInternate ||
                        ou.Passport.OuSubclass == OuSubclass.RessortShkola))
                    {
                        if(!added)
                        {
                            res = CalculateTable1ASchoolLine(result, ou, studyYear);
                            added = true;
                        }
                        resort.AddLine(res);
                        if (ou.Passport.OuSubclass == OuSubclass.RessortShkola)
                        {
                            mentallyRetarded.AddLine(res);
                        }
                        if (ou.Passport.OuSubclass == OuSubclass.RessortSanatorInternate)
                        {
                            scoliosis.AddLine(res);
                        }
                    }
                }

                if (SchoolType.IsDeviantSchool(ou))
                {
                    if(!added)
                    {
                        res = CalculateTable1ASchoolLine(result, ou, studyYear);
                    }

                    deviant.AddLine(res);
                    if (!ou.Passport.IsCity)
                    {
                        deviantFromVillage.AddLine(res);
                    }
                }
            }
        }

        /// <summary>
        /// Report entry point. The D9Data built by CollectInfo is returned as the DtoReport.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
        {
            return CollectInfo(ouList, year);
        }

        /// <summary>
        /// Counts students in the class on reportDate whose Deviation has an Invalid value set. A
        /// student with no Deviation is not counted.
        /// </summary>
        public int GetInvalidsCount(SchoolClass schClass, DateTime reportDate)
        {
            var count = session.CreateQuery(
                @"select count(st.Id)
                from Student st, StudentInClass stc  
                where stc.SchoolClass=:cl and :now 
                between stc.Period.BeginDate and stc.Period.EndDate 
                and stc.Student = st 
                and (st.Deviation is not null and st.Deviation.Invalid is not null)
                ").SetParameter("now", reportDate).SetParameter(
                      "cl", schClass).UniqueResult();
            return Convert.ToInt32(count);
        }

        /// <summary>
        /// Returns lessons linked through LessonsInGroup to any group of the class. They are
        /// filtered by the period of the lesson's study year, not by a lesson date. A lesson shared
        /// by several groups of the class can be returned once per group.
        /// </summary>
        public IList<Lesson> GetLessonsForClass(SchoolClass schoolClass, DateTime date)
        {
            return session.CreateQuery(
                @"select lig.Lesson
                from LessonsInGroup lig
                where lig.Group.SchoolClass=:cl 
                and :date between lig.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.Period.BeginDate and lig.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.Period.EndDate").SetParameter("cl",
                                                    schoolClass).SetParameter(
                                                          "date", date).List
                <Lesson>();
        }
       
        /// <summary>
        /// True when the worker has no lesson in a class without a correction type during a study
        /// year whose period covers reportDate. The query is not limited to one school, so ordinary
        /// lessons at any school make it false.
        /// </summary>
        public bool DoesNotHaveOrdinaryClasses(Worker worker, DateTime reportDate)
        {
            var count = session.CreateQuery(
                @"select count(lig.Lesson.Teacher.Id)
                    from LessonsInGroup lig
                    where lig.Lesson.Teacher = :worker and
                    :date between lig.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.Period.BeginDate and
                    lig.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.Period.EndDate                    
                    and lig.Group.SchoolClass.CorrectionType is null
                    ").SetParameter("worker", worker).SetParameter("date", reportDate).UniqueResult();
            return Convert.ToInt32(count) == 0;
        }

        /// <summary>
        /// Merges per-area reports into one. Lines are added by position, so every report must come
        /// from CollectInfo with the same layout: 26 rows in Table 1, 25 in Table 1A and 35 in
        /// Table 2.
        /// </summary>
        public override DtoReport Sum(IList<DtoReport> reports)
        {
            KAssert.IsNotNull(reports);
            KAssert.IsTrue(reports.Count > 0);
            KAssert.IsTrue(reports[0] is D9Data);

            // A report of an area without eligible schools has no tables and adds nothing.
            IList<D9Data> values = reports.Cast<D9Data>().Where(t => t.Table1.Lines != null).ToList();
            // When every report is empty, the first one is returned as it is.
            if (values.Count == 0) return reports[0];
            D9Data first = values.First();
            // The new Tables list holds the first report's table objects, not copies. The
            // additions below therefore change the first report's lines in place.
            var sum = new D9Data
                      {
                          blindInPartiallyBlindSchools = values.Sum(t => t.blindInPartiallyBlindSchools),
                          partiallyBlindInBlindSchools = values.Sum(t=>t.partiallyBlindInBlindSchools),
                          StudyYear = first.StudyYear,
                          ReporterName = first.ReporterName,
                          Tables = new List<ReportTable>(first.Tables)
                      };

            // The first report is skipped because its lines are already the base of the sums.
            foreach (var data in values.Skip(1))
            {
                for (var i = 0; i < data.Table1.Lines.Count; i++)
                {
                    var sumLine = (D9Table1Line) sum.Table1.Lines[i];
                    var line = (D9Table1Line) data.Table1.Lines[i];
                    sumLine.AddLine(line);
                }

                for (var i = 0; i < data.Table1A.Lines.Count; i++)
                {
                    var sumLine = (D9Table1ALine)sum.Table1A.Lines[i];
                    var line = (D9Table1ALine)data.Table1A.Lines[i];
                    sumLine.AddLine(line);
                }

                for (int i = 0; i < data.Table2.Lines.Count; i++)
                {
                    var sumLine = (D9Table2Line)sum.Table2.Lines[i];
                    var line = (D9Table2Line)data.Table2.Lines[i];
                    // Table 2 lines are combined with the + operator, and the result replaces the
                    // list entry. Table 1 and Table 1A lines are instead added into in place.
                    sum.Table2.Lines[i] = sumLine + line;
                }
            }
            return sum;
        }
    }
}
