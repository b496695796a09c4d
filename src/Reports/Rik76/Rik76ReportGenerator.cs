/*
 * Computes a statistical report over a list of educational institutions for one study year, and
 * merges such reports. DoGenerate calls Calculate, which stores the year, its predecessor and the
 * institution list in fields and then fills each table of a Rik76SerializableData; those fields
 * must be set before any table method or instance predicate runs. Each row pairs a label and row
 * number with a predicate over Ou. A table method keeps the institutions the predicate accepts and
 * adds a count to the city or village column chosen by the institution's settlement type. The
 * counts come from HQL queries on session or from the injected DAOs and services. Sum combines
 * reports from several generators position by position, so every report must lay out its rows in
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.Rik76;
using Contracts.Services;
using Contracts.Utils;
using Common.Logging;
using NHibernate;
using NHibernate.Hql.Ast;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Reports.Rik76
{
    public partial class Rik76ReportGenerator : ReportGenerator
    {
        /// <summary>
        /// Job.Id values for row 43, joined into one comma-separated string when the type loads.
        /// IncreaseWorkers pastes the string verbatim inside the HQL IN (...) clause, so it must
        /// stay a list of bare integers separated by commas.
        /// </summary>
        private static readonly String doctJob = String.Format("{0},{1},{2},{3},{4}", 92, 94, 95, 127, 47);
        /// <summary>
        /// Job.Id list for row 44. It is used the same way as doctJob: formatted once and spliced
        /// into the IN clause built by IncreaseWorkers.
        /// </summary>
        private static readonly String nurseJob = String.Format("{0},{1},{2},{3},{4}", 89, 90, 105, 106, 49);
        /// <summary>
        /// Used only by GetTable5, which logs at Fatal level and carries on when an institution has
        /// no current or previous study plan.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(typeof (Rik76ReportGenerator));

        /// <summary>
        /// The dependency properties have public setters and private getters, so they are assigned
        /// from outside after construction and only read here. A table method that reads one before
        /// it is assigned throws NullReferenceException.
        /// </summary>
        public IOuPropertyDao OuPropertyDao { private get; set; }
        public ISchoolClassService SchoolClassService { private get; set; }
        /// <summary>
        /// Get(ouId, yearId) supplies the classes GetTable1 inspects for correction classes.
        /// GetStudentCount gives the per-class pupil counts for rows 37 and 38.
        /// </summary>
        public ISchoolClassDao SchoolClassDao { private get; set; }
        /// <summary>
        /// Per-call state written by Calculate and read by every table method and by the instance
        /// predicates. lastYear stays null when no StudyYear has a YearNumber one below the current
        /// one.
        /// </summary>
        private StudyYear lastYear;
        private StudyYear thisYear;
        /// <summary>
        /// The report being built; Calculate replaces it with a new instance on every call.
        /// </summary>
        private Rik76SerializableData data;
        private IList<Ou> ouList;

        /// <summary>
        /// Get(ouId, yearId) yields the institution's study plan for a year, or null. Most tables
        /// skip an institution whose plan is null, so such institutions add nothing to their
        /// student and class counts.
        /// </summary>
        public IStudyPlanService StudyPlanService { private get; set; }
        #region TableEvaluators

        /// <summary>
        /// Binds one report row, with its label in Text and its number in NumberOfRow, to the
        /// predicate that decides which institutions contribute to it. Subclasses add the extra
        /// parameters a particular table needs.
        /// </summary>
        public class Rik76EvaluatorBase
        {
            public String Text;
            public OuTypeEvaluation Evaluator;
            public String NumberOfRow;

            public Rik76EvaluatorBase(String text, String numberOfRow, OuTypeEvaluation evaluator)
            {
                Text = text;
                NumberOfRow = numberOfRow;
                Evaluator = evaluator;
            }

            /// <summary>
            /// Returns a new list of the institutions Evaluator accepts, in their original order.
            /// Evaluator must be non-null: rows 27 and 28 of t1_2Evaluators carry null, and
            /// GetTable1 handles them in its switch before Filter would be reached.
            /// </summary>
            public IList<Ou> Filter(IList<Ou> ouList)
            {
                return ouList.Where(delegate(Ou t)
                                        {
                                            return Evaluator(t);
                                        }).ToList();
            }
        }

        /// <summary>
        /// Carries nothing beyond the base. It serves rows that need only a label, a number and a
        /// predicate, and throwaway filters such as the IsCommonOu filter in GetRazdel2.
        /// </summary>
        private class Rik76T1Evaluator : Rik76EvaluatorBase
        {
            public Rik76T1Evaluator(string text, string numberOfRow, OuTypeEvaluation evaluator) : base(text, numberOfRow, evaluator)
            {
            }
        }

        /// <summary>
        /// Adds an inclusive ClassType range, used as the bounds of the class and enrolment queries
        /// in GetTable5, GetTable5Str22 and GetTable5Str23.
        /// </summary>
        private class Rik76T2Evaluator : Rik76EvaluatorBase
        {
            /// <summary>
            /// Both bounds are compared with &gt;= and &lt;=: row 16 uses 5 and 9 and so selects
            /// ClassType 5 through 9, while single-grade rows pass the same value twice.
            /// </summary>
            public readonly int BeginClass;
            public readonly int EndClass;

            public Rik76T2Evaluator(string text, string numberOfRow, OuTypeEvaluation evaluator,
                int beginClass, int endClass) :
                base(text, numberOfRow, evaluator)
            {
                BeginClass = beginClass;
                EndClass = endClass;
            }
        }

        /// <summary>
        /// Adds the age for a row of section 6; GetRazdel6 subtracts QuantYears from the current
        /// YearNumber to get the birth year whose pupils fill the row.
        /// </summary>
        private class Rik76T3Evaluator : Rik76EvaluatorBase
        {
            public readonly int QuantYears;
            public int BirthYear;
            public Rik76T3Evaluator(int quantYears, int birthYear,
                string numberOfRow, OuTypeEvaluation evaluator)
                : base("", numberOfRow, evaluator)
            {
                QuantYears = quantYears;
                BirthYear = birthYear;
            }
        }

        /// <summary>
        /// Adds the OuPropertyType read for a club row. GetRazdel11 also reads the property type
        /// whose numeric value is one above Opt, so the enum order of club types matters.
        /// </summary>
        private class Rik76T10Evaluator : Rik76EvaluatorBase
        {
            public readonly OuPropertyType Opt;
            public Rik76T10Evaluator(string text, string numberOfRow, OuPropertyType opt, OuTypeEvaluation evaluator)
                : base(text, numberOfRow, evaluator)
            {
                Opt = opt;
            }
        }
        /// <summary>
        /// Row predicate over an institution. Both static and instance methods fit, which lets
        /// t1_3Evaluators use the instance predicates that read thisYear and the injected services.
        /// </summary>
        public delegate bool OuTypeEvaluation(Ou ou);

        /// <summary>
        /// Rows 17 to 29, student counts by institution kind. GetTable1 appends them after rows 01
        /// to 16, so their positions in the result start at index 16. Row 17 is never evaluated; it
        /// is built from other rows.
        /// </summary>
        private static readonly Rik76T1Evaluator[] t1_2Evaluators = new[]
                                                        {
                                                            new Rik76T1Evaluator(
                                                                "Всего обучающихся (сумма строк 18,20,21,27,29 (чел.))",
                                                                "17", IsRow1Ou),
                                                            new Rik76T1Evaluator("    в начальных школах", "18",
                                                                                 IsRow2Ou),
                                                            new Rik76T1Evaluator(
                                                                "    из них образовательные учреждения для детей дошкольного и младшего школьного возраста",
                                                                "19", IsRow3Ou),
                                                            new Rik76T1Evaluator("    в основных школах", "20",
                                                                                 IsRow4Ou),
                                                            new Rik76T1Evaluator("    в средних (полных) школах", "21",
                                                                                 IsRow5Ou),
                                                            new Rik76T1Evaluator(
                                                                "     из них: в школах III ступени (10-11 (12) классы)",
                                                                "22", IsRow6Ou),
                                                            new Rik76T1Evaluator(
                                                                "     общеобразовательных учреждений с углубленным изучением различных предметов",
                                                                "23", IsRow7Ou),
                                                            new Rik76T1Evaluator("     в гимназиях", "24", IsRow8Ou),
                                                            new Rik76T1Evaluator("     в лицеях", "25", IsRow9Ou),
                                                            new Rik76T1Evaluator("     в кадетских учреждениях", "26",
                                                                                 IsRow10Ou),
                                                            new Rik76T1Evaluator(
                                                                "    в учреждениях и классах для детей с отклонениями в развитии",
                                                                "27", null),
                                                            new Rik76T1Evaluator("    из них в классах", "28", null),
                                                            new Rik76T1Evaluator(
                                                                "    в учебно-воспитательных учреждених для детей с девиантным поведением",
                                                                "29", IsRow12Ou)

                                                        };
        /// <summary>
        /// Rows 01 to 16, institution counts. GetTable1 combines rows by their index in this array,
        /// so inserting or reordering entries shifts those indices.
        /// </summary>
        private readonly Rik76T1Evaluator[] t1Evaluators = new[]
                                                        {
                                                            new Rik76T1Evaluator(
                                                                "Общее число учреждений (сумма строк 02,04,05,11-13) (ед.)",
                                                                "01", IsRow1Ou),
                                                            new Rik76T1Evaluator("    начальных (1 ступень)", "02",
                                                                                 IsRow2Ou),
                                                            new Rik76T1Evaluator(
                                                                "    из них образовательные учреждения для детей дошкольного и младшего школьного возраста",
                                                                "03", IsRow3Ou),
                                                            new Rik76T1Evaluator("    основных (I-II ступени)", "04",
                                                                                 IsRow4Ou),
                                                            new Rik76T1Evaluator("    средних (полных)(I-III ступени) ",
                                                                                 "05", IsRow5Ou),
                                                            new Rik76T1Evaluator("    из них:III ступени (10-11(12) классы)",
                                                                                 "06", IsRow6Ou),
                                                            new Rik76T1Evaluator(
                                                                "    общеобразовательных учреждений с углубленным изучением различных предметов",
                                                                "07", IsRow7Ou),
                                                            new Rik76T1Evaluator("    гимназий", "08", IsRow8Ou),
                                                            new Rik76T1Evaluator("    лицеев", "09", IsRow9Ou),
                                                            new Rik76T1Evaluator("    кадетских учреждений", "10", IsRow10Ou),
                                                            new Rik76T1Evaluator(
                                                                "    образовательных учреждений для детей с отклонениями в развитии", "11",
                                                                IsRow11Ou),
                                                            new Rik76T1Evaluator(
                                                                "    учебно-воспитательные учреждения для детей с девиантным поведением",
                                                                "12", IsRow12Ou),
                                                            new Rik76T1Evaluator(
                                                                "    санаторно-лесных школ - всего", "13", IsRow13Ou),
                                                            new Rik76T1Evaluator("    начальных", "14", IsRow14Ou),
                                                            new Rik76T1Evaluator("    основных", "15", IsRow15Ou),
                                                            new Rik76T1Evaluator(
                                                                "    средних (полных)", "16",
                                                                IsRow16Ou)
                                                        };

        
        /// <summary>
        /// Rows 39 to 44, read by GetTable1_4 as entries 0 to 5 by index. Every row except 41 uses
        /// IsRow1Ou, so the values come from the count helpers GetTable1_4 calls rather than from
        /// the predicate.
        /// </summary>
        private static readonly Rik76T1Evaluator[] t4Evaluators = new[]
                                                        {
                                                            new Rik76T1Evaluator(
                                                                "Численность детей, обучающихся индивидуально на дому по специальным программам",
                                                                "39", IsRow1Ou),
                                                            new Rik76T1Evaluator(
                                                                "  из них численность детей инвалидов", "40", IsRow1Ou),
                                                            new Rik76T1Evaluator(
                                                                "Численность детей-инвалидов в школах и интернатах общего типа(без обучающихся школ и классов для детей с отклонениями в развитии)",
                                                                "41", IsRow41Ou),
                                                            new Rik76T1Evaluator(
                                                                "Численность детей, обучающихся в форме семейного образования",
                                                                "42", IsRow1Ou),
                                                            new Rik76T1Evaluator(
                                                                "Число врачей всех специальностей (штатный персонал)",
                                                                "43", IsRow1Ou),
                                                            new Rik76T1Evaluator(
                                                                "Число медицинских сестер (штатный персонал)",
                                                                "44", IsRow1Ou)

                                                        };
        /// <summary>
        /// Assigned in the constructor because its entries refer to instance methods such as
        /// IsRow31Ou and IsTwoSmenaOu. Neither a static field nor an instance field initializer may
        /// reference those.
        /// </summary>
        private readonly Rik76T1Evaluator[] t1_3Evaluators;

        /// <summary>
        /// Rows 01 to 21 of table 5. GetTable5 identifies rows by their 1-based position, and
        /// GetTable5Str22 and GetTable5Str23 read the ranges at indices 20 (0 to 12) and 9 (0 to
        /// 4), so positions must not move.
        /// </summary>
        private static readonly Rik76T2Evaluator[] t5Evaluators = new[]
        {
            new Rik76T2Evaluator("Подготовительный класс ", "01", IsCommonOu, 0,0),
            new Rik76T2Evaluator("1 Класс ", "02", IsRow16Ou, 1, 1),
            new Rik76T2Evaluator("1 Класс ", "03", IsCommonOu, 1, 1),
            new Rik76T2Evaluator("1 Класс, организованный в дошкольных учреждениях ", "04",
                                 IsRow3Ou, 1, 1),
            new Rik76T2Evaluator("2 Класс ", "05", IsRow16Ou, 2, 2),
            new Rik76T2Evaluator("2 Класс ", "06", IsCommonOu, 2, 2),
            new Rik76T2Evaluator("3 Класс ", "07", IsRow16Ou, 3, 3),
            new Rik76T2Evaluator("3 Класс ", "08", IsCommonOu, 3, 3),
            new Rik76T2Evaluator("4 Класс ", "09", IsCommonOu, 4, 4),
            new Rik76T2Evaluator("Итого 1-3(4) классы (сумма стр. 01-09) ", "10", IsRowQuantClassesOrRow3Ou, 0, 4),
            new Rik76T2Evaluator("5 Класс", "11", IsCommonOu, 5, 5),
            new Rik76T2Evaluator("6 Класс", "12", IsCommonOu, 6, 6),
            new Rik76T2Evaluator("7 Класс", "13", IsCommonOu, 7, 7),
            new Rik76T2Evaluator("8 Класс", "14", IsCommonOu, 8, 8),
            new Rik76T2Evaluator("9 Класс", "15", IsCommonOu, 9, 9),
            new Rik76T2Evaluator("Итого 5-9 классы (сумма стр. 11-15)", "16", IsCommonOu, 5, 9),
            new Rik76T2Evaluator("10 Класс", "17", IsCommonOu, 10, 10),
            new Rik76T2Evaluator("11 Класс", "18", IsCommonOu, 11, 11),
            new Rik76T2Evaluator("12 Класс", "19", IsCommonOu, 12, 12),
            new Rik76T2Evaluator("Итого 10-12 классы (сумма стр. 17-19)", "20", IsCommonOu, 10, 12),
            new Rik76T2Evaluator("Итого по образовательным учреждениям (сумма стр. 10,16,20)", "21", IsRowQuantClassesOrRow3Ou, 0, 12)            
        };

        /// <summary>
        /// Ages 5 to 18 as rows 01 to 14 of section 6, all using IsRowRazdel6Ou. GetRazdel6 treats
        /// age 5 as open towards later birth dates and age 18 as open towards earlier ones.
        /// </summary>
        private static readonly Rik76T3Evaluator[] t6Evaluators = new[]
        {
            new Rik76T3Evaluator(5, 2002, "01", IsRowRazdel6Ou),
            new Rik76T3Evaluator(6, 2001, "02", IsRowRazdel6Ou),
            new Rik76T3Evaluator(7, 2000, "03", IsRowRazdel6Ou),
            new Rik76T3Evaluator(8, 1999, "04", IsRowRazdel6Ou),
            new Rik76T3Evaluator(9, 1998, "05", IsRowRazdel6Ou),
            new Rik76T3Evaluator(10, 1997, "06", IsRowRazdel6Ou),
            new Rik76T3Evaluator(11, 1996, "07", IsRowRazdel6Ou),
            new Rik76T3Evaluator(12, 1995, "08", IsRowRazdel6Ou),
            new Rik76T3Evaluator(13, 1994, "09", IsRowRazdel6Ou),
            new Rik76T3Evaluator(14, 1993, "10", IsRowRazdel6Ou),
            new Rik76T3Evaluator(15, 1992, "11", IsRowRazdel6Ou),
            new Rik76T3Evaluator(16, 1991, "12", IsRowRazdel6Ou),
            new Rik76T3Evaluator(17, 1990, "13", IsRowRazdel6Ou),
            new Rik76T3Evaluator(18, 1989, "14", IsRowRazdel6Ou)
        };
        /// <summary>
        /// Club rows 01 to 12, all accepting every institution; GetRazdel11 reads each Opt together
        /// with the next enum value.
        /// </summary>
        private static readonly Rik76T10Evaluator[] t11Evaluators = new[]
        {
            new Rik76T10Evaluator("Число технических кружков","01", OuPropertyType.QuantityOfTechClubs, IsRow1Ou),
            new Rik76T10Evaluator("в них обучающихся","02", OuPropertyType.QuantityOfTechClubsLearners, IsRow1Ou),
            new Rik76T10Evaluator("Число эколого-биологических кружков","03", OuPropertyType.QuantityOfEcologyClubs, IsRow1Ou),
            new Rik76T10Evaluator("в них обучающихся","04", OuPropertyType.QuantityOfEcologyClubsLearners, IsRow1Ou),
            new Rik76T10Evaluator("Число туристско-краеведческих кружков","05", OuPropertyType.QuantityOfTourClubs, IsRow1Ou),
            new Rik76T10Evaluator("в них обучающихся","06", OuPropertyType.QuantityOfTourClubsLearners, IsRow1Ou),
            new Rik76T10Evaluator("Число спортивных кружков","07", OuPropertyType.QuantityOfSportClubs, IsRow1Ou),
            new Rik76T10Evaluator("в них обучающихся","08", OuPropertyType.QuantityOfSportClubsLearners, IsRow1Ou),
            new Rik76T10Evaluator("Число кружков художественного творчества","09", OuPropertyType.QuantityOfArtClubs, IsRow1Ou),
            new Rik76T10Evaluator("в них обучающихся","10", OuPropertyType.QuantityOfArtClubsLearners, IsRow1Ou),
            new Rik76T10Evaluator("Число других кружков","11", OuPropertyType.QuantityOfOtherClubs, IsRow1Ou),
            new Rik76T10Evaluator("в них обучающихся","12", OuPropertyType.QuantityOfOtherClubsLearners, IsRow1Ou)

        };
        #endregion

        public Rik76ReportGenerator()
        {
            // The order sets row numbers 30 to 38. GetTable1 reads entries 0 to 8 by index, so
            // each entry's position must match the row variable it fills.
            t1_3Evaluators = new[]
                                                        {
                                                            new Rik76T1Evaluator(
                                                                "Всего учителей (чел)",
                                                                "30", IsRow30Ou),
                                                            new Rik76T1Evaluator(
                                                                "Число учреждений с продленным днем и с группами продленного дня (ед)",
                                                                "31", IsRow31Ou),
                                                            new Rik76T1Evaluator(
                                                                "Численность обучающихся с продленным днем и с группами продленного дня (чел)",
                                                                "32", IsRow31Ou),
                                                            new Rik76T1Evaluator(
                                                                "  из них обучающихся 1-3 (4) классов",
                                                                "33", IsRow33Ou),
                                                            new Rik76T1Evaluator(
                                                                "Численность детей-сирот и детей, оставшихся без попечения родителей, в школах интернатах общего типа",
                                                                "34", IsRow34Ou),
                                                            new Rik76T1Evaluator(
                                                                "Число общеобразовательных учреждений, ведущих занятия: (ед) в две смены ",
                                                                "35", IsTwoSmenaOu),
                                                            new Rik76T1Evaluator(
                                                                "  в три смены ",
                                                                "36", IsThreeSmenaOu),
                                                            new Rik76T1Evaluator(
                                                                "Численность обучающихся, занимающихся: (чел) во второй смене ",
                                                                "37", IsTwoSmenaOu),
                                                            new Rik76T1Evaluator(
                                                                "   в третьей смене ",
                                                                "38", IsThreeSmenaOu)
                                                        };
        }
        /// <summary>
        /// Builds a new Rik76SerializableData for one set of institutions. The years are set first,
        /// so even an empty input yields a report carrying them. For an empty list every table
        /// stays null, and Sum uses that to skip such reports.
        /// </summary>
        protected Rik76SerializableData Calculate(IList<Ou> ouList, StudyYear thisYear)
        {
            data = new Rik76SerializableData();            
            // The previous year is looked up even for an empty list. A null result makes LastYear
            // null and makes GetTable5 skip the repeater counts.
            lastYear = FindPreviousYear(thisYear);
            data.ThisYear = thisYear.ToDto();
            data.LastYear = lastYear == null ? null : lastYear.ToDto();
            if (ouList.Count == 0)
            {
                return data;
            }
            // thisYear belongs to this generator instance. It must be set
            // before the tables are built because evaluators such as IsRow31Ou and IsTwoSmenaOu
            // read it.
            this.thisYear = thisYear;
            this.ouList = ouList;
                      
            // The table methods read ouList and thisYear from the fields and fill separate parts
            // of data.
            data.Table1 = GetTable1();          
            data.Table1_4 = GetTable1_4();                            

            data.QuantityClasses = GetRazdel2();
            data.RazdelIII = GetRazdel3();
            data.RazdelV = GetRazdel4();
            
            data.Table5 = GetTable5();
            data.Table5Str22 = GetTable5Str22();
            data.Table5Str23 = GetTable5Str23();

            data.Razdel6 = GetRazdel6();
            // GetRazdel6Itogo only totals the rows it is given, so it must follow GetRazdel6.
            data.Razdel6Itogo = GetRazdel6Itogo(data.Razdel6);
            data.Razdel6Post = GetRazdel6Post();

            data.Razdel8 = GetRazdel8();
            data.Razdel9 = GetRazdel9();
            data.Razdel10 = GetRazdel10();
            data.Razdel11 = GetRazdel11();
            
            return data;
        }

        /// <summary>
        /// True only when Passport, its OuClass and its OuSubclass are all set. Most predicates
        /// below check this first so they can compare class and subclass.
        /// </summary>
        private static bool PassportFilled(Ou ou)
        {
            return ou.Passport != null && ou.Passport.OuClass != null && ou.Passport.OuSubclass != null;
        }

        /// <summary>
        /// Accepts every institution. It is used for totals and for rows whose value comes from a
        /// property or a count query rather than from the institution kind.
        /// </summary>
        private static bool IsRow1Ou(Ou ou)
        {
            return true;
        }
        private static bool IsRow2Ou(Ou ou)
        {
            return ou.IsBeginnerSchool();
        }
        /// <summary>
        /// Institutions whose passport class is Kindergarten. These feed rows 03 and 19 and the
        /// table 5 row for first classes organised in preschool institutions.
        /// </summary>
        private static bool IsRow3Ou(Ou ou)
        {
            return PassportFilled(ou) && ou.Passport.OuClass==OuClass.Kindergarten;
        }
        private static bool IsRow4Ou(Ou ou)
        {
            return ou.IsBasicSchool();
        }
        /// <summary>
        /// Accepts an institution with a filled passport when any one of three conditions holds:
        /// SchoolType is Middle, IsRow6Ou accepts it, or its class is MiddleSchool. For example, a
        /// Gymnasium whose SchoolType is not Middle still passes through IsRow6Ou.
        /// </summary>
        private static bool IsRow5Ou(Ou ou)
        {
            if (!PassportFilled(ou)) return false;
            if ((ou.SchoolType != SchoolGraduateType.Middle) &&
               !IsRow6Ou(ou) && (ou.Passport.OuClass!=OuClass.MiddleSchool)) return false;
            return true;
        }
        /// <summary>
        /// Broad filter for general institutions, used by table 5, section 2 and rows 34 and 41.
        /// The first clause compares the enum with &lt;=, so every OuClass declared at or before
        /// Lyceum qualifies when its subclass is Lyceum, Profilized, Cadet or InternatSchool;
        /// reordering OuClass changes the result. MiddleTechSchool qualifies unless its subclass is
        /// Orphanage, RegMiddleSchool qualifies only with the two adapted subclasses, and
        /// Kindergarten qualifies with any subclass.
        /// </summary>
        private static bool IsCommonOu(Ou ou)
        {
            if (!PassportFilled(ou)) return false;
            return ((ou.Passport.OuClass <= OuClass.Lyceum) && (
                (ou.Passport.OuSubclass == OuSubclass.Lyceum) ||
                (ou.Passport.OuSubclass == OuSubclass.Profilized) ||
                (ou.Passport.OuSubclass == OuSubclass.Cadet) ||
                (ou.Passport.OuSubclass == OuSubclass.InternatSchool)))
                || ((ou.Passport.OuClass == OuClass.MiddleTechSchool) && (ou.Passport.OuSubclass != OuSubclass.Orphanage))
                || ((ou.Passport.OuClass == OuClass.RegMiddleSchool) && (ou.Passport.OuSubclass == OuSubclass.AdaptedGeneral))
                || ((ou.Passport.OuClass == OuClass.RegMiddleSchool) && (ou.Passport.OuSubclass == OuSubclass.AdaptedSecondVIII))
                || (ou.Passport.OuClass == OuClass.Kindergarten);
        }        
        private static bool IsRowQuantClassesOrRow3Ou(Ou ou)
        {
            return IsCommonOu(ou) || IsRow3Ou(ou);           
        }
        /// <summary>
        /// Applies the same null checks as PassportFilled, then accepts BoardingSchool, Gymnasium,
        /// Lyceum and CorrectionSchoolVII classes. IsRow5Ou relies on it, so widening it widens row
        /// 05 as well.
        /// </summary>
        private static bool IsRow6Ou(Ou ou)
        {
            return ou.Passport!=null && ou.Passport.OuClass!=null && ou.Passport.OuSubclass!=null
                && ((ou.Passport.OuClass == OuClass.BoardingSchool)
                    || (ou.Passport.OuClass == OuClass.Gymnasium)
                    || (ou.Passport.OuClass == OuClass.Lyceum)
                    || (ou.Passport.OuClass == OuClass.CorrectionSchoolVII)
                   );
        }
        /// <summary>
        /// Accepts profilized regular middle schools and middle technical schools with the
        /// professional subclass. GetTable1 also uses it to choose which institutions row 23
        /// queries for advanced-subject pupils.
        /// </summary>
        private static bool IsRow7Ou(Ou ou)
        {
            return ou.Passport.OuClass != null && ou.Passport.OuSubclass != null && ((ou.Passport.OuClass==OuClass.RegMiddleSchool && ou.Passport.OuSubclass==OuSubclass.Profilized) ||
                (ou.Passport.OuClass == OuClass.MiddleTechSchool && ou.Passport.OuSubclass == OuSubclass.Professional_InMdleTechSchool));
            
        }
        /// <summary>
        /// Rows 08 to 11 take their kind directly from the institution's own flags rather than from
        /// the passport class.
        /// </summary>
        private static bool IsRow8Ou(Ou ou)
        {
            return ou.IsGymnasy;
        }
        private static bool IsRow9Ou(Ou ou)
        {
            return ou.IsLicey;
        }
        private static bool IsRow10Ou(Ou ou)
        {
            return ou.IsCadetSchool;
        }
        private static bool IsRow11Ou(Ou ou)
        {
            return ou.IsCorrectionSchool;
        }
        /// <summary>
        /// Section 6 counts every institution whose class and subclass are set, except correction
        /// schools. Correction schools' pupils are counted in full by GetRazdel6Post instead.
        /// </summary>
        private static bool IsRowRazdel6Ou(Ou ou)
        {
            return ou.Passport.OuClass!=null && ou.Passport.OuSubclass != null && !ou.IsCorrectionSchool;
        }
        private static bool IsRow12Ou(Ou ou)
        {
            return false;
        }
        /// <summary>
        /// Sanatorium and forest schools of any subclass, plus sanatorium boarding schools with the
        /// Basic_InSanatoriumBoardingSchool subclass only. Rows 14 to 16 split the same group by
        /// level.
        /// </summary>
        private static bool IsRow13Ou(Ou ou)
        {            
                return ou.Passport.OuClass != null 
                    && ou.Passport.OuSubclass != null 
                    && ((ou.Passport.OuClass == OuClass.SanatoriumSchool)
                        || (ou.Passport.OuClass == OuClass.ForestSchool)
                        || (ou.Passport.OuClass == OuClass.SanatoriumBoardingSchool && ou.Passport.OuSubclass == OuSubclass.Basic_InSanatoriumBoardingSchool));            
        }        
        /// <summary>
        /// Beginner level: SanatoriumSchool with Beginner, or ForestSchool with
        /// Beginner_InForestSchool.
        /// </summary>
        private static bool IsRow14Ou(Ou ou)
        {
            return ou.Passport.OuClass != null && ou.Passport.OuSubclass != null && ((ou.Passport.OuClass == OuClass.SanatoriumSchool
                && ou.Passport.OuSubclass == OuSubclass.Beginner) ||
                (ou.Passport.OuClass == OuClass.ForestSchool && ou.Passport.OuSubclass == OuSubclass.Beginner_InForestSchool));
            
        }
        /// <summary>
        /// The basic level also includes the sanatorium boarding subclass that IsRow13Ou admits.
        /// </summary>
        private static bool IsRow15Ou(Ou ou)
        {
            return ou.Passport.OuClass != null && ou.Passport.OuSubclass != null && ((ou.Passport.OuClass == OuClass.SanatoriumSchool
                && ou.Passport.OuSubclass == OuSubclass.Basic) ||
                (ou.Passport.OuClass == OuClass.ForestSchool && ou.Passport.OuSubclass == OuSubclass.Basic_InForestSchool) ||
                (ou.Passport.OuClass == OuClass.SanatoriumBoardingSchool && ou.Passport.OuSubclass == OuSubclass.Basic_InSanatoriumBoardingSchool));
            
        }
        /// <summary>
        /// Complete level: SanatoriumSchool with Complete, or ForestSchool with
        /// Complete_InForestSchool.
        /// </summary>
        private static bool IsRow16Ou(Ou ou)
        {
            return ou.Passport.OuClass != null && ou.Passport.OuSubclass != null && ((ou.Passport.OuClass == OuClass.SanatoriumSchool
                && ou.Passport.OuSubclass == OuSubclass.Complete) ||
                (ou.Passport.OuClass == OuClass.ForestSchool && ou.Passport.OuSubclass == OuSubclass.Complete_InForestSchool));
            
        }
        /// <summary>
        /// Every institution contributes to row 30; the value it adds is the teacher count from
        /// GetCountTeacherInOu.
        /// </summary>
        private static bool IsRow30Ou(Ou ou)
        {
            return true;
        }
        /// <summary>
        /// An instance method because it reads thisYear, so it is only meaningful after Calculate
        /// has set that field. A missing GroupFullDayQuantity property counts as no groups.
        /// Otherwise any positive value accepts the institution: 2 groups gives true, 0 gives
        /// false.
        /// </summary>
        private bool IsRow31Ou(Ou ou)
        {
            var prop = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.GroupFullDayQuantity, thisYear.Id);
            if (prop == null) return false;
            return prop.GetDataAsInt() > 0;            
        }
        /// <summary>
        /// Same test on ClassesFullDayQuantity; row 33 then adds that property's value for the
        /// institutions it accepts.
        /// </summary>
        private bool IsRow33Ou(Ou ou)
        {
            var prop = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.ClassesFullDayQuantity, thisYear.Id);
            if (prop == null) return false;
            return prop.GetDataAsInt() > 0;            
        }
        /// <summary>
        /// Accepts general institutions that are boarding schools, and any cadet school. It rejects
        /// every correction school, even one that passes either of the first two tests.
        /// </summary>
        private static bool IsRow34Ou(Ou ou)
        {
            return ((IsCommonOu(ou) && ou.IsInternatSchool) || ou.IsCadetSchool) && (!ou.IsCorrectionSchool);
        }
        /// <summary>
        /// Looser than IsRow34Ou: any general institution or any boarding school qualifies, again
        /// excluding correction schools.
        /// </summary>
        private static bool IsRow41Ou(Ou ou)
        {
            return (IsCommonOu(ou) || ou.IsInternatSchool) && (!ou.IsCorrectionSchool);
        }
        /// <summary>
        /// Row 35 is true when the plan has day-form classes in SmenaType.Smena1 and none in
        /// SmenaType.Smena2. An institution with no plan never counts.
        /// </summary>
        private bool IsTwoSmenaOu(Ou ou)
        {            
            // The plan is fetched anew on each call. GetTable1 evaluates the shift predicates for
            // two rows each (35 and 37, 36 and 38), so each institution repeats this lookup and
            // the count queries.
            var sp = StudyPlanService.Get(ou.Id, thisYear.Id);
            if (sp == null) return false;
            return GetClassesCountBySmena(SmenaType.Smena1, sp) > 0 && GetClassesCountBySmena(SmenaType.Smena2, sp) == 0;            
        }
        private bool IsThreeSmenaOu(Ou ou)
        {            
            // Row 36 is any day-form class in SmenaType.Smena2.
            var sp = StudyPlanService.Get(ou.Id, thisYear.Id);
            if (sp == null) return false;
            return GetClassesCountBySmena(SmenaType.Smena2, sp) > 0;            
        }

        
        /// <summary>
        /// Builds the first table as one list: rows 01 to 16 at indices 0 to 15, rows 17 to 29 at
        /// 16 to 28, and rows 30 to 38 at 29 to 37. Institution rows add 1 per accepted institution
        /// and student rows add enrolments on the year's start date. The total rows are formed from
        /// other rows once those are complete.
        /// </summary>
        private List<Rik76Info> GetTable1()
        {
            var result = new List<Rik76Info>();
            foreach (var tEval in t1Evaluators)
            {
                var info = new Rik76Info {NumberOfRow = tEval.NumberOfRow, TypeOfOu = tEval.Text};
                result.Add(info);
                // Row 01 is not filtered; it is built from the other rows after the loop.
                if (info.NumberOfRow == "01") continue;

                foreach (var ou in tEval.Filter(ouList))
                {
                    AddQuant(info, ou, 1);
                }
            }
            // Indices 1, 3, 4, 10, 11 and 12 are rows 02, 04, 05, 11, 12 and 13, the rows named in
            // row 01's label.
            result[0].Sum(new[] { result[1], result[3], result[4], result[10], result[11], result[12] });
            foreach (var t1_2Eval in t1_2Evaluators)
            {
                var info = new Rik76Info { NumberOfRow = t1_2Eval.NumberOfRow, TypeOfOu = t1_2Eval.Text };
                result.Add(info);
                // Like row 01, row 17 is formed from other rows after the loop.
                if (t1_2Eval.NumberOfRow == "17") continue;
                switch (t1_2Eval.NumberOfRow)
                {
                    // Row 27 counts pupils in correction education. In a correction school it
                    // takes every enrolment GetCountOfStudentsInClassesWithoutEveningEduForm
                    // counts; elsewhere it takes only pupils of OFO classes with a CorrectionType.
                    // Institutions without a current plan are skipped in both branches.
                    case "27":
                        foreach (var o in ouList)
                        {
                            var studyPlan = StudyPlanService.Get(o.Id, thisYear.Id);
                            if (studyPlan == null) continue;
                            if (IsRow11Ou(o))
                            {
                                AddQuant(info, o, GetCountOfStudentsInClassesWithoutEveningEduForm(thisYear.Period.BeginDate.Value, studyPlan));
                            }
                            else
                            {
                                // Each matching class adds its pupils active on the start date.
                                // GetStudCount applies no education form filter itself, so the
                                // EducationFormType check here is what keeps other forms out.
                                foreach (var clazz in SchoolClassDao.Get(o.Id, thisYear.Id))
                                {
                                    if (clazz.CorrectionType != null && clazz.EducationFormType == EducationFormType.OFO)
                                    {
                                        AddQuant(info, o, GetStudCount(clazz, thisYear.Period.BeginDate.Value));
                                    }
                                }
                            }

                        }
                        continue;
                    // Repeats the class-level part of row 27 but leaves correction schools out
                    // entirely, so it counts only correction classes inside other institutions.
                    case "28":
                        foreach (var o in ouList)
                        {
                            if (IsRow11Ou(o)) continue;
                            var studyPlan = StudyPlanService.Get(o.Id, thisYear.Id);
                            if (studyPlan == null) continue;
                            foreach (var clazz in SchoolClassDao.Get(o.Id, thisYear.Id))
                            {
                                if (clazz.CorrectionType != null && clazz.EducationFormType == EducationFormType.OFO)
                                {
                                    AddQuant(info, o, GetStudCount(clazz, thisYear.Period.BeginDate.Value));
                                }
                            }

                        }
                        continue;
                    // Row 23 bypasses the generic path. For institutions IsRow7Ou accepts, it adds
                    // GetCountOfStudentsFor23Line, the pupils whose class has an advanced lesson,
                    // instead of the full count.
                    case "23":
                        foreach (var o in ouList)
                        {
                            if (!IsRow7Ou(o)) continue;
                            var studyPlan = StudyPlanService.Get(o.Id, thisYear.Id);
                            if (studyPlan == null) continue;
                            AddQuant(info, o, GetCountOfStudentsFor23Line(thisYear.Period.BeginDate.Value, studyPlan));
                        }
                        continue;
                }
                // Generic student row: the enrolments counted by
                // GetCountOfStudentsInClassesWithoutEveningEduForm, minus the pupils of the
                // institution's OFO classes with a CorrectionType. This puts correction pupils
                // only in rows 27 and 28. For example, 600 counted pupils and one OFO correction
                // class of 12 add 588.
                foreach (var o in t1_2Eval.Filter(ouList))
                {
                    var studyPlan = StudyPlanService.Get(o.Id, thisYear.Id);
                    if (studyPlan == null) continue;
                    AddQuant(info, o, GetCountOfStudentsInClassesWithoutEveningEduForm(thisYear.Period.BeginDate.Value, studyPlan));
                    foreach (var clazz in SchoolClassDao.Get(o.Id, thisYear.Id))
                    {
                        if (clazz.CorrectionType != null && clazz.EducationFormType == EducationFormType.OFO)
                        {
                            AddQuant(info, o, -1 * GetStudCount(clazz, thisYear.Period.BeginDate.Value));
                        }
                    }
                }
            }
            // Indices 17, 19, 20, 26 and 28 are rows 18, 20, 21, 27 and 29, the rows named in row
            // 17's label. This line must run after the loop has filled them.
            result[16].Sum(new[] { result[17], result[19], result[20], result[26], result[28] });
            //Вторая таблица
            var rik76Info30 = new Rik76Info {NumberOfRow = t1_3Evaluators[0].NumberOfRow, TypeOfOu = t1_3Evaluators[0].Text};
            var rik76Info31 = new Rik76Info { NumberOfRow = t1_3Evaluators[1].NumberOfRow, TypeOfOu = t1_3Evaluators[1].Text };
            var rik76Info32 = new Rik76Info { NumberOfRow = t1_3Evaluators[2].NumberOfRow, TypeOfOu = t1_3Evaluators[2].Text };
            var rik76Info33 = new Rik76Info { NumberOfRow = t1_3Evaluators[3].NumberOfRow, TypeOfOu = t1_3Evaluators[3].Text };
            var rik76Info34 = new Rik76Info { NumberOfRow = t1_3Evaluators[4].NumberOfRow, TypeOfOu = t1_3Evaluators[4].Text };
            var rik76Info35 = new Rik76Info { NumberOfRow = t1_3Evaluators[5].NumberOfRow, TypeOfOu = t1_3Evaluators[5].Text };
            var rik76Info36 = new Rik76Info { NumberOfRow = t1_3Evaluators[6].NumberOfRow, TypeOfOu = t1_3Evaluators[6].Text };
            var rik76Info37 = new Rik76Info { NumberOfRow = t1_3Evaluators[7].NumberOfRow, TypeOfOu = t1_3Evaluators[7].Text };
            var rik76Info38 = new Rik76Info { NumberOfRow = t1_3Evaluators[8].NumberOfRow, TypeOfOu = t1_3Evaluators[8].Text };


            foreach (var o in ouList)
            {
                // sp may be null here. GetCountOfStudentsSirotWithoutEveningEduForm returns 0 for
                // null, and rows 37 and 38 reach GetClassesBySmena only after their predicate has
                // found a plan for the same institution and year.
                var sp = StudyPlanService.Get(o.Id, thisYear.Id);
                if (t1_3Evaluators[0].Evaluator(o))
                {
                    // Teachers are counted on the year's start date.
                    AddQuant(rik76Info30, o, GetCountTeacherInOu(o, thisYear.Period.BeginDate.Value));
                }
                if (t1_3Evaluators[1].Evaluator(o))
                {
                    AddQuant(rik76Info31, o, 1);
                }
                if (t1_3Evaluators[2].Evaluator(o))
                {
                    // Row 32 adds the GroupFullDayQuantity value itself; its predicate IsRow31Ou
                    // has already required that value to be positive.
                    var groupQuantProp = OuPropertyDao.GetForOuPropertyType(o.Id, OuPropertyType.GroupFullDayQuantity, thisYear.Id);
                    if (groupQuantProp != null)
                        AddQuant(rik76Info32, o, groupQuantProp.GetDataAsInt());
                }
                if (t1_3Evaluators[3].Evaluator(o))
                {
                    var prop = OuPropertyDao.GetForOuPropertyType(o.Id, OuPropertyType.ClassesFullDayQuantity, thisYear.Id);
                    if (prop != null)
                        AddQuant(rik76Info33, o, prop.GetDataAsInt());                    
                }

                if (t1_3Evaluators[4].Evaluator(o))
                {
                    AddQuant(rik76Info34, o, GetCountOfStudentsSirotWithoutEveningEduForm(sp, thisYear.Period.BeginDate.Value));
                }
                if (t1_3Evaluators[5].Evaluator(o))
                {
                    AddQuant(rik76Info35, o, 1);
                }

                if (t1_3Evaluators[6].Evaluator(o))
                {
                    AddQuant(rik76Info36, o, 1);
                }
                // Row 37 totals, over Smena1 OFO classes without a CorrectionType, the pupils
                // SchoolClassDao reports on the start date. The total is accumulated as a long to
                // match AddQuant's parameter.
                if (t1_3Evaluators[7].Evaluator(o))
                {
                    long studentInClasses = 0;
                    var classes = GetClassesBySmena(sp, SmenaType.Smena1);
                    foreach (var schoolClass in classes)
                    {
                        if ((schoolClass.CorrectionType == null) && (schoolClass.EducationFormType == EducationFormType.OFO))
                        studentInClasses +=
                            SchoolClassDao.GetStudentCount(schoolClass.Id, thisYear.Period.BeginDate.Value);
                    }
                    AddQuant(rik76Info37, o, studentInClasses);
                }
                // Row 38 does the same for Smena2 classes.
                if (t1_3Evaluators[8].Evaluator(o))
                {
                    long studentInClasses = 0;
                    var classes = GetClassesBySmena(sp, SmenaType.Smena2);
                    foreach (var schoolClass in classes)
                    {
                        if ((schoolClass.CorrectionType == null) && (schoolClass.EducationFormType == EducationFormType.OFO))
                        studentInClasses +=
                            SchoolClassDao.GetStudentCount(schoolClass.Id, thisYear.Period.BeginDate.Value);
                    }
                    AddQuant(rik76Info38, o, studentInClasses);
                }
            }
            // Appended after row 29, rows 30 to 38 occupy indices 29 to 37, which Sum combines by
            // index across reports.
            result.Add(rik76Info30);
            result.Add(rik76Info31);
            result.Add(rik76Info32);
            result.Add(rik76Info33);
            result.Add(rik76Info34);
            result.Add(rik76Info35);
            result.Add(rik76Info36);
            result.Add(rik76Info37);
            result.Add(rik76Info38);
            return result;
        }

        /// <summary>
        /// Adds val to the city column when the passport's settlement type is a city, and to the
        /// village column otherwise. Every institution passed in must have a Passport with a
        /// SettlementType. A negative val subtracts, which GetTable1 uses to remove correction
        /// pupils.
        /// </summary>
        private static void AddQuant(Rik76Info info, Ou ou, long val)
        {
            if (ou.Passport.SettlementType.IsCity())
            {
                info.QuantityOfCityOu += val;
            }
            else
            {
                info.QuantityOfvillageOu += val;
            }
        }

        /// <summary>
        /// Builds rows 39 to 44 in one pass over the institutions. studyPlan may be null, and each
        /// count helper then returns 0. Such an institution adds nothing to rows 39 to 42, but its
        /// staff still count in rows 43 and 44.
        /// </summary>
        private List<Rik76Info> GetTable1_4()
        {
            var result = new List<Rik76Info>();
            var rik76Info39 = new Rik76Info { TypeOfOu = t4Evaluators[0].Text, NumberOfRow = t4Evaluators[0].NumberOfRow, QuantityOfCityOu = 0, QuantityOfvillageOu = 0 };
            var rik76Info40 = new Rik76Info { TypeOfOu = t4Evaluators[1].Text, NumberOfRow = t4Evaluators[1].NumberOfRow, QuantityOfCityOu = 0, QuantityOfvillageOu = 0 };
            var rik76Info41 = new Rik76Info { TypeOfOu = t4Evaluators[2].Text, NumberOfRow = t4Evaluators[2].NumberOfRow, QuantityOfCityOu = 0, QuantityOfvillageOu = 0 };
            var rik76Info42 = new Rik76Info { TypeOfOu = t4Evaluators[3].Text, NumberOfRow = t4Evaluators[3].NumberOfRow, QuantityOfCityOu = 0, QuantityOfvillageOu = 0 };
            var rik76Info43 = new Rik76Info { TypeOfOu = t4Evaluators[4].Text, NumberOfRow = t4Evaluators[4].NumberOfRow, QuantityOfCityOu = 0, QuantityOfvillageOu = 0 };
            var rik76Info44 = new Rik76Info { TypeOfOu = t4Evaluators[5].Text, NumberOfRow = t4Evaluators[5].NumberOfRow, QuantityOfCityOu = 0, QuantityOfvillageOu = 0 };
            foreach (var ou in ouList)
            {
                var studyPlan = StudyPlanService.Get(ou.Id, thisYear.Id);
                // The staff counters restart at zero for each institution. IncreaseWorkers returns
                // the running total rather than the increment, so these must stay inside the loop.
                // Moved outside, each institution would add every earlier institution's workers
                // again.
                var totalMed = 0;
                var totalNurse = 0;
                var inStaffMed = 0;
                var inStaffNurse = 0;
                if (t4Evaluators[0].Evaluator(ou))
                {
                    AddQuant(rik76Info39, ou,
                             GetCountOfStudentsByStudyType(studyPlan,
                                                           thisYear.Period.BeginDate.Value, StudyType.Individual));
                }
                if (t4Evaluators[1].Evaluator(ou))
                {
                    AddQuant(rik76Info40, ou, GetCountOfStudentsIndividualStudyInvalid(studyPlan,
                        thisYear.Period.BeginDate.Value));
                }
                if (t4Evaluators[2].Evaluator(ou))
                {
                    AddQuant(rik76Info41, ou, GetCountOfStudentsInvalidWithoutCorrection(studyPlan,
                        thisYear.Period.BeginDate.Value));
                }
                if (t4Evaluators[3].Evaluator(ou))
                {
                    AddQuant(rik76Info42, ou,
                             GetCountOfStudentsByStudyType(studyPlan,
                                                           thisYear.Period.BeginDate.Value,
                                                           StudyType.FamilyStudy));
                }
                if (t4Evaluators[4].Evaluator(ou))
                {
                    // Row 43 adds the number of distinct workers holding an active rate for a job
                    // in doctJob on the start date. Each worker counts once, whatever mix of rate
                    // types they hold.
                    AddQuant(rik76Info43, ou, IncreaseWorkers(ou, doctJob, ref inStaffMed, ref totalMed, thisYear.Period.BeginDate.Value));
                }
                if (t4Evaluators[5].Evaluator(ou))
                {
                    AddQuant(rik76Info44, ou, IncreaseWorkers(ou, nurseJob, ref inStaffNurse, ref totalNurse, thisYear.Period.BeginDate.Value));
                }
                
            }
            result.Add(rik76Info39);
            result.Add(rik76Info40);
            result.Add(rik76Info41);
            result.Add(rik76Info42);
            result.Add(rik76Info43);
            result.Add(rik76Info44);
            return result;
        }

        /// <summary>
        /// Section 2. For each institution IsCommonOu accepts that has a plan, adds the
        /// non-correction classes and class sets in grades First to Forth, Fifth to Ninth and Tenth
        /// to Twelveth to rows 01, 02 and 03.
        /// </summary>
        private List<Rik76Info> GetRazdel2()
        {
            var classTypeEvaluator = new Rik76T1Evaluator("", "", IsCommonOu);
            List<Rik76Info> result = new List<Rik76Info>();
            Rik76Info rik76_1 = new Rik76Info();
            rik76_1.TypeOfOu = "Число 1-3(4) классов и классов-комплектов в начальных, основных и средних (полных) учреждениях";
            rik76_1.NumberOfRow = "01";
            Rik76Info rik76_2 = new Rik76Info();
            rik76_2.TypeOfOu = "Число 5-9 классов и классов-комплектов в основных и средних (полных) учреждениях";
            rik76_2.NumberOfRow = "02";
            Rik76Info rik76_3 = new Rik76Info();
            rik76_3.TypeOfOu = "Число 10-11 (12) классов и классов-комплектов в средних (полных) учреждениях";
            rik76_3.NumberOfRow = "03";
            foreach (var ou in classTypeEvaluator.Filter(ouList))
            {
                var studyPlan = StudyPlanService.Get(ou.Id, thisYear.Id);
                if (studyPlan == null) continue;

                // The service result is cast to int before AddQuant widens it to long.
                AddQuant(rik76_1, ou, (int)SchoolClassService.GetClassesAndComplectsCountWithOutCorrByRange(studyPlan.Id, ClassType.First, ClassType.Forth));
                AddQuant(rik76_2, ou, (int)SchoolClassService.GetClassesAndComplectsCountWithOutCorrByRange(studyPlan.Id, ClassType.Fifth, ClassType.Ninth));
                AddQuant(rik76_3, ou, (int)SchoolClassService.GetClassesAndComplectsCountWithOutCorrByRange(studyPlan.Id, ClassType.Tenth, ClassType.Twelveth));
            }
            result.Add(rik76_1);
            result.Add(rik76_2);
            result.Add(rik76_3);
            return result;
        }

        /// <summary>
        /// The values here come from municipal passports rather than from institutions. The
        /// distinct parent application servers of the institutions are collected first, and each
        /// server's MuoPassport properties are added once. Unlike the other tables, the city and
        /// village columns come from separate property types, not from settlement type.
        /// </summary>
        private List<Rik76Info> GetRazdel4()
        {
            List<Rik76Info> result = new List<Rik76Info>();
            List<ApplicationServer> appServerList = new List<ApplicationServer>();
            // List.Contains keeps each parent once, so five institutions under two parents read
            // two passports, not five.
            foreach (Ou ou in ouList)
            {
                if (!appServerList.Contains(ou.ApplicationServer.Parent))
                {
                    appServerList.Add(ou.ApplicationServer.Parent);
                }
            }

            Rik76Info rik76_1 = new Rik76Info();
            rik76_1.TypeOfOu = "Количество межшкольных учебно-производственных комбинатов";
            rik76_1.NumberOfRow = "01";
            Rik76Info rik76_2 = new Rik76Info();
            rik76_2.TypeOfOu = "Количество учебных цехов и участков предприятий, организаций";
            rik76_2.NumberOfRow = "02";
            Rik76Info rik76_3 = new Rik76Info();
            rik76_3.TypeOfOu = "Количество школьных и межшкольных учебно-производственных мастерских";
            rik76_3.NumberOfRow = "03";
            Rik76Info rik76_4 = new Rik76Info();
            rik76_4.TypeOfOu = "Количетсво ученических производственных бригад";
            rik76_4.NumberOfRow = "04";
            foreach (ApplicationServer aps in appServerList)
            {
                // A server without a MuoPassport gives null here, and
                // GetPropertyValueByPropTypeAndMuoPassp then contributes 0 for every property.
                MuoPassport mpas = GetMuoPassport(aps);
                rik76_1.QuantityOfCityOu += GetPropertyValueByPropTypeAndMuoPassp(MuoPropertyType.QuantityOfMIKComb, mpas);
                rik76_1.QuantityOfvillageOu += GetPropertyValueByPropTypeAndMuoPassp(MuoPropertyType.QuantityOfMIKCombInVillage, mpas);

                rik76_2.QuantityOfCityOu += GetPropertyValueByPropTypeAndMuoPassp(MuoPropertyType.ProductionCircumstanceAndArealCount, mpas);
                rik76_2.QuantityOfvillageOu += GetPropertyValueByPropTypeAndMuoPassp(MuoPropertyType.VillageProductionCircumstanceAndArealCount, mpas);

                rik76_3.QuantityOfCityOu += GetPropertyValueByPropTypeAndMuoPassp(MuoPropertyType.WorkshopCount, mpas);
                rik76_3.QuantityOfvillageOu += GetPropertyValueByPropTypeAndMuoPassp(MuoPropertyType.VillageWorkshopCount, mpas);

                rik76_4.QuantityOfCityOu += GetPropertyValueByPropTypeAndMuoPassp(MuoPropertyType.ProductionBrigadeCount, mpas);
                rik76_4.QuantityOfvillageOu += GetPropertyValueByPropTypeAndMuoPassp(MuoPropertyType.VillageProductionBrigadeCount, mpas);
            }
            result.Add(rik76_1);
            result.Add(rik76_2);
            result.Add(rik76_3);
            result.Add(rik76_4);
            return result;
        }

        /// <summary>
        /// Table 5. For each row, adds classes, pupils, repeaters and girls for accepted
        /// institutions with a current plan, then forms the summary rows. count is the row's
        /// 1-based position in t5Evaluators, so positions 10, 16, 20 and 21 are the summary rows,
        /// which are left for the sums after the loop.
        /// </summary>
        private List<Rik76Info5> GetTable5()
        {
            var result = new List<Rik76Info5>();
            var count = 0;
            foreach (var evaluator in t5Evaluators)
            {
                var info = new Rik76Info5 { NameOfRow = evaluator.Text, NumberOfRow = evaluator.NumberOfRow };
                result.Add(info);
                count++;
                switch (count)
                {                        
                    case 10:
                    case 16:
                    case 20:
                    case 21: continue;
                }
                // Positions 2, 5 and 7 (rows 02, 05 and 07) get no per-institution counts and keep
                // their initial values.
                if (count == 2 || count == 5 || count == 7) continue;

                foreach (var o in ouList)
                {
                    if (!evaluator.Evaluator(o)) continue;
                    var studyPlan = StudyPlanService.Get(o.Id, thisYear.Id);
                    if (studyPlan == null)
                    {
                        log.Fatal(String.Format("Не найден учебный план для {0}", o.KiasuoCode));
                        continue;
                    }
                    // Last year's plan is needed for the repeater count; when there is no previous
                    // StudyYear, no plan is sought.
                    var lastStudyPlan = lastYear == null ? null : StudyPlanService.Get(o.Id, lastYear.Id);
                    // Selects classes in the row's grade range with form 0 and no CorrectionType;
                    // the entities are loaded and counted in memory. Row 16 (5 to 9), for
                    // instance, counts every such class from grade 5 to grade 9.
                    var query = session.CreateQuery(@"select sc from SchoolClass sc
                            where sc.StudyPlan.Id = :studyPlanId and
                            sc.ClassType>=:beginClass and sc.ClassType<=:endClass and 
                            sc.EducationFormType = 0 and
                            sc.CorrectionType is null ")
                        .SetParameter("studyPlanId", studyPlan.Id)
                        .SetParameter("beginClass", evaluator.BeginClass)
                        .SetParameter("endClass", evaluator.EndClass);
                    var quant = query.List().Count;
                    AddQClasses(info, o, quant);

                    // Pupils enrolled on the year's start date in the same set of classes.
                    query = session.CreateQuery(@"select count(sic.Id) from StudentInClass  sic
                        where :date between sic.Period.BeginDate and sic.Period.EndDate and
                        sic.SchoolClass.StudyPlan.Id = :studyPlanId and
                        sic.SchoolClass.ClassType>=:beginClass and sic.SchoolClass.ClassType<=:endClass and
                        sic.SchoolClass.EducationFormType= 0 and 
                        sic.SchoolClass.CorrectionType is null")
                        .SetParameter("date", thisYear.Period.BeginDate)
                        .SetParameter("studyPlanId", studyPlan.Id)
                        .SetParameter("beginClass", evaluator.BeginClass)
                        .SetParameter("endClass", evaluator.EndClass);
                    var val = Convert.ToInt32(query.UniqueResult());
                    AddQStudents(info, o, val);

                    // Repeaters are pupils of last year's plan whose departure order is
                    // StudentOstavlenNaVtoroyGod and who are enrolled in an institution on the current
                    // year's start date. They go to the SecondStudents columns.
                    if (lastStudyPlan != null)
                    {
                        // The grade range is applied to last year's class, so a pupil who repeated
                        // grade 3 is counted in the grade 3 rows.
                        query = session.CreateQuery(@"select count(sic.Student.Id) from StudentInClass sic, StudentInOu sio
                            where 
                            sic.SchoolClass.StudyPlan.Id = :studyPlanId and
                            sio.Student = sic.Student and
                            :currentDate between sio.Period.BeginDate and sio.Period.EndDate and 
                            sic.SchoolClass.ClassType>=:beginClass and
                            sic.SchoolClass.ClassType<=:endClass and
                            sic.OrderOut.OrderInfo.OrderType =:order and 
                            sic.SchoolClass.EducationFormType= 0 and
                            sic.SchoolClass.CorrectionType is null")
                            .SetParameter("studyPlanId", lastStudyPlan.Id)
                            .SetParameter("beginClass", evaluator.BeginClass)
                            .SetParameter("currentDate", thisYear.Period.BeginDate)
                            .SetParameter("endClass", evaluator.EndClass)
                            .SetParameter("order", OrderType.StudentOstavlenNaVtoroyGod);
                        val = Convert.ToInt32(query.UniqueResult());
                        AddQSecondStudents(info, o, val);
                    }
                    else
                    {
                        // A missing previous plan is logged, but the row still receives its class,
                        // pupil and girl counts.
                        log.Fatal(String.Format("Не найден предыдущий учебный план для {0}", o.KiasuoCode));
                    }

                    // Girls enrolled on the start date in the same classes. The count goes to the
                    // single Sex field, with no city and village split.
                    query = session.CreateQuery(@"select count(sic.Student.Id ) from StudentInClass sic
                            where :date between sic.Period.BeginDate and sic.Period.EndDate  and 
                            sic.SchoolClass.StudyPlan.Id = :studyPlanId and
                            sic.SchoolClass.ClassType>=:beginClass	and
                            sic.SchoolClass.ClassType<=:endClass and 
                            sic.Student.Person.Sex = :sex and 
                            sic.SchoolClass.EducationFormType = 0 and
                            sic.SchoolClass.CorrectionType is null")
                            .SetParameter("date", thisYear.Period.BeginDate)
                            .SetParameter("beginClass", evaluator.BeginClass)
                            .SetParameter("endClass", evaluator.EndClass)
                            .SetParameter("studyPlanId", studyPlan.Id)
                            .SetParameter("sex", Sex.Female);
                    info.Sex += Convert.ToInt32(query.UniqueResult());

                }
            }                      
            // Row 10 is built from positions 1, 2, 3 and 5 to 9. Row 04 at index 3 is not among
            // the operands, and an empty Rik76Info5 is passed in the list as well.
            result[9].Sum(new[] { result[0], result[1], new Rik76Info5(), result[2],
                          result[4], result[5], result[6], result[7], result[8] });
            // Row 16 is built from rows 11 to 15, and row 20 on the next line from rows 17 to 19.
            result[15].Sum(new[] { result[10], result[11], result[12], result[13], result[14] });
            result[19].Sum(new[] { result[16], result[17], result[18] });
            // Row 21 combines rows 10, 16 and 20, so it must come after the three lines above.
            result[20].Sum(new[] { result[9], result[15], result[19] });
            return result;
        }

        /// <summary>
        /// For each IsCommonOu institution with a plan, counts pupils on the start date in form-0,
        /// non-correction classes marked Compensatory = 1, across grades 0 to 12 taken from
        /// t5Evaluators[20]. The total goes into the Sex field only; no row number or label is set.
        /// </summary>
        private Rik76Info5 GetTable5Str22()
        {
            var info = new Rik76Info5();
            foreach (var o in ouList)
            {
                if (IsCommonOu(o))
                {
                    var studyPlan = StudyPlanService.Get(o.Id, thisYear.Id);
                    if (studyPlan == null) continue;
                    var query =
                        session.CreateQuery(@"select count(sic.Student.Id) from StudentInClass sic
                            where :date between sic.Period.BeginDate and sic.Period.EndDate and 
                            sic.SchoolClass.StudyPlan.Id = :studyPlanId and
                            sic.SchoolClass.ClassType>=:beginClass	and
                            sic.SchoolClass.ClassType<=:endClass and 
                            sic.SchoolClass.CorrectionType is null and
                            sic.SchoolClass.EducationFormType= 0 and
                            sic.SchoolClass.Compensatory = 1")
                            .SetParameter("date", thisYear.Period.BeginDate)
                            .SetParameter("beginClass", t5Evaluators[20].BeginClass)
                            .SetParameter("endClass", t5Evaluators[20].EndClass)
                            .SetParameter("studyPlanId", studyPlan.Id);
                    info.Sex += Convert.ToInt32(query.UniqueResult());
                }
            }
            return info;
        }

        /// <summary>
        /// Row 23 takes pupils of grades 0 to 4 (the range of t5Evaluators[9]) from each general
        /// institution and distributes them by institution kind. Primary schools go to the class
        /// columns, basic schools to the student columns and middle schools to the repeater
        /// columns. The first matching test wins, and an institution that matches none adds
        /// nothing.
        /// </summary>
        private Rik76Info5 GetTable5Str23()
        {
            var info = new Rik76Info5 {NameOfRow = "Численность обучающихся 1-3(4) и подготовительных классов", NumberOfRow = "23"};
            foreach (var o in ouList)
            {
                if (IsCommonOu(o))
                {
                    var studyPlan = StudyPlanService.Get(o.Id, thisYear.Id);
                    if (studyPlan == null) continue;
                    var query =
                        session.CreateQuery(@"select count(sic.Student.Id ) from StudentInClass sic
                        where :date between sic.Period.BeginDate and sic.Period.EndDate  and 
                        sic.SchoolClass.StudyPlan.Id = :studyPlanId and
                        sic.SchoolClass.ClassType>=:beginClass	and
                        sic.SchoolClass.ClassType<=:endClass and
                        sic.SchoolClass.EducationFormType= 0 and
                        sic.SchoolClass.CorrectionType is null")
                            .SetParameter("date", thisYear.Period.BeginDate)
                            .SetParameter("beginClass", t5Evaluators[9].BeginClass)
                            .SetParameter("endClass", t5Evaluators[9].EndClass)
                            .SetParameter("studyPlanId", studyPlan.Id);
                    // Despite its name, classes holds a pupil count.
                    var classes = Convert.ToInt32(query.UniqueResult());
                    if (IsRow2Ou(o))
                    {
                        AddQClasses(info, o, classes);
                    }
                    else if (IsRow4Ou(o))
                    {
                        AddQStudents(info, o, classes);
                    }
                    else if (IsRow5Ou(o))
                    {
                        AddQSecondStudents(info, o, classes);
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// Section 6. For each age row, counts pupils on the year's start date whose birth date
        /// falls in one calendar year, along with the girls and the pupils of grades above 9. Only
        /// institutions IsRowRazdel6Ou accepts that have a plan are included.
        /// </summary>
        private List<Rik76Info6> GetRazdel6()
        { 
            var result = new List<Rik76Info6>();
            foreach (var info in t6Evaluators)
            {
                var rik76Info = new Rik76Info6();
                // The birth year is YearNumber minus the age: with YearNumber 2010 and QuantYears
                // 7, the window runs from 2003-01-01 00:00:00 to 2003-12-31 23:59:59.
                var beginYearDate = new DateTime(thisYear.YearNumber-info.QuantYears, 1, 1);
                var endYearDate = new DateTime(thisYear.YearNumber - info.QuantYears, 12, 31, 23, 59, 59);

                // Age 18 is the last row; its branch drops the earliest birth date limit, so that
                // row takes everyone born in or before the computed year.
                if (info.QuantYears < 18)
                {
                    // The youngest row has no latest birth date limit. With YearNumber 2010,
                    // everyone born on or after 2005-01-01 falls into row 01, younger children
                    // included.
                    if (info.QuantYears==5) endYearDate = new DateTime(9999, 12, 31);
                    rik76Info.QuantYears = info.QuantYears + " лет";
                    rik76Info.BirthYear = thisYear.YearNumber - info.QuantYears + " г.";
                }
                else
                {
                    // Без верхней границы
                    beginYearDate = DateTime.MinValue;
                    rik76Info.QuantYears = info.QuantYears + " лет и старше";
                    rik76Info.BirthYear = thisYear.YearNumber - info.QuantYears + " г. и ранее";
                }

                rik76Info.NumberOfRow = info.NumberOfRow;
                // Each query counts enrolments active on the start date in form-0 classes without
                // a CorrectionType; the settlement type picks the city or village column.
                foreach (var o in ouList)
                {
                    if (!info.Evaluator(o)) continue;
                    var studyPlan = StudyPlanService.Get(o.Id, thisYear.Id);
                    if (studyPlan == null) continue;
                    var quant = session.CreateQuery(@"select count(sic.Id ) 
                            from StudentInClass sic 
                            where  
                            sic.Student.Person.BirthDate between :yearBegin and :yearEnd and 
                            sic.SchoolClass.StudyPlan.Id=:studyPlanId and 
                            sic.SchoolClass.CorrectionType is null and
                            sic.SchoolClass.EducationFormType= 0 and
                            :date between sic.Period.BeginDate and sic.Period.EndDate and sic.SchoolClass.CorrectionType is null")
                        .SetParameter("yearBegin", beginYearDate)
                        .SetParameter("yearEnd", endYearDate)
                        .SetParameter("studyPlanId", studyPlan.Id)
                        .SetParameter("date", thisYear.Period.BeginDate);
                    if (o.Passport.SettlementType.IsCity())
                    {
                        rik76Info.QuantCityStudents += Convert.ToInt32(quant.UniqueResult());
                    }
                    else
                    {
                        rik76Info.QuantVillageStudents += Convert.ToInt32(quant.UniqueResult());
                    }

                    quant = session.CreateQuery(@"select count(sic.Id ) 
                            from StudentInClass sic 
                            where  
                            sic.Student.Person.Sex = :sex and
                            sic.Student.Person.BirthDate between :yearBegin and :yearEnd and 
                            sic.SchoolClass.StudyPlan.Id=:studyPlanId and 
                            sic.SchoolClass.CorrectionType is null and
                            sic.SchoolClass.EducationFormType = 0 and
                            :date between sic.Period.BeginDate and sic.Period.EndDate and sic.SchoolClass.CorrectionType is null")
                        .SetParameter("yearBegin", beginYearDate)
                        .SetParameter("yearEnd", endYearDate)
                        .SetParameter("studyPlanId", studyPlan.Id)
                        .SetParameter("sex", Sex.Female)
                        .SetParameter("date", thisYear.Period.BeginDate);
                    if (o.Passport.SettlementType.IsCity())
                    {
                        rik76Info.QuantCityGirls += Convert.ToInt32(quant.UniqueResult());
                    }
                    else
                    {
                        rik76Info.QuantVillageGirls += Convert.ToInt32(quant.UniqueResult());
                    }



                    // Pupils of the same age in grades above 9, with no city and village split.
                    quant = session.CreateQuery(@"select count(sic.Id ) 
                            from StudentInClass sic 
                            where  
                            sic.SchoolClass.ClassType>9 and
                            sic.Student.Person.BirthDate between :yearBegin and :yearEnd and 
                            sic.SchoolClass.StudyPlan.Id=:studyPlanId and 
                            sic.SchoolClass.CorrectionType is null and
                            sic.SchoolClass.EducationFormType = 0 and
                            :date between sic.Period.BeginDate and sic.Period.EndDate and sic.SchoolClass.CorrectionType is null")
                        .SetParameter("yearBegin", beginYearDate)
                        .SetParameter("yearEnd", endYearDate)
                        .SetParameter("studyPlanId", studyPlan.Id)
                        .SetParameter("date", thisYear.Period.BeginDate);
                    rik76Info.Quant10_12Classes += Convert.ToInt32(quant.UniqueResult());
                    
                    

                }
                result.Add(rik76Info);   
            }            
            return result;
        }

        /// <summary>
        /// Row 15 totals all fourteen age rows. BirthYear holds the row's caption because that
        /// column carries the label text.
        /// </summary>
        private static Rik76Info6 GetRazdel6Itogo(IList<Rik76Info6> Rik76info6List)
        {
            var rik76Info = new Rik76Info6();
            rik76Info.NumberOfRow = "15";
            rik76Info.BirthYear = "Итого (сумма строк 01-14)";
            rik76Info.Sum(Rik76info6List);
            return rik76Info;
        }

        /// <summary>
        /// Counts pupils on the start date born before 1 January of YearNumber minus 15; with
        /// YearNumber 2010, that is anyone born before 1995-01-01. In correction schools every
        /// form-0 class counts; elsewhere only classes with a CorrectionType count. The total goes
        /// into Quant10_12Classes with no settlement split.
        /// </summary>
        private Rik76Info6 GetRazdel6Post()
        {
            var info = new Rik76Info6();
            var beginYearDate = new DateTime(thisYear.YearNumber - 15, 1, 1);
            foreach (var o in ouList)
            {
                var studyPlan = StudyPlanService.Get(o.Id, thisYear.Id);
                if (studyPlan == null) continue;
                
                var hql = @"select count(sic.Id) 
                            from StudentInClass sic 
                            where sic.Student.Person.BirthDate < :age16 and 
                            sic.SchoolClass.StudyPlan.Id = :studyPlanId and
                            sic.SchoolClass.EducationFormType = 0 and
                            :date between sic.Period.BeginDate and sic.Period.EndDate";
                if (!o.IsCorrectionSchool)
                {
                    hql += " and (sic.SchoolClass.CorrectionType is not null)";
                }
                var quant = session.CreateQuery(hql)
                    .SetParameter("age16", beginYearDate)
                    .SetParameter("studyPlanId", studyPlan.Id)
                    .SetParameter("date", thisYear.Period.BeginDate);
                info.Quant10_12Classes += Convert.ToInt32(quant.UniqueResult());                
            }
            return info;
        }

        /// <summary>
        /// Section 8: six rows taken from institution properties for every institution, all
        /// accumulated in the city column whatever the settlement type. Rows 01 and 04 count
        /// institutions whose property is present with data other than the literal нет. The other
        /// rows add the integer value of their property.
        /// </summary>
        private List<Rik76Info> GetRazdel8()
        {
            List<Rik76Info> result = new List<Rik76Info>();
            var rik76Info1 = new Rik76Info();
            var rik76Info2 = new Rik76Info();
            var rik76Info3 = new Rik76Info();
            var rik76Info4 = new Rik76Info();
            var rik76Info5 = new Rik76Info();
            var rik76Info6 = new Rik76Info();
            rik76Info1.TypeOfOu = "Число общеобразовательных учреждений, имеющих собственный логопедический пункт (ед)";
            rik76Info1.NumberOfRow = "01";
            rik76Info2.TypeOfOu = "Численность обучающихся, занимающихся в собственных логопедических пунктах (чел)";
            rik76Info2.NumberOfRow = "02";
            rik76Info3.TypeOfOu = "Численность обучающихся, посещающих логопедические пункты, организованные в других общеобразовательных учреждениях (чел)";
            rik76Info3.NumberOfRow = "03";
            rik76Info4.TypeOfOu = "Число общеобразовательных учреждений, имеющих собственный логопедический кабинет (ед)";
            rik76Info4.NumberOfRow = "04";
            rik76Info5.TypeOfOu = "Численность обучающихся, занимающихся в собственных логопедических кабинетах (чел)";
            rik76Info5.NumberOfRow = "05";
            rik76Info6.TypeOfOu = "Численность обучающихся, посещающих логопедические кабинеты, организованные в других общеобразовательных учреждениях (чел)";
            rik76Info6.NumberOfRow = "06";
             var t8TypeEvaluator=new Rik76T1Evaluator("", "", IsRow1Ou);
             foreach (var ou in t8TypeEvaluator.Filter(ouList))
             {
                 var prop = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.Logoped, thisYear.Id);
                 if (prop != null && prop.OuData != "нет")
                 {
                     rik76Info1.QuantityOfCityOu += 1;
                 }
                 prop = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.LogopedTotalStudentCount, thisYear.Id);
                 if (prop != null) rik76Info2.QuantityOfCityOu += prop.GetDataAsInt();
                 prop = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.LogopedTotalOtherStudentCount, thisYear.Id);
                 if (prop != null) rik76Info3.QuantityOfCityOu += prop.GetDataAsInt();
                 prop = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.LogopCircumstance, thisYear.Id);
                 if (prop != null && prop.OuData != "нет")
                 {
                     rik76Info4.QuantityOfCityOu += 1;
                 }
                 prop = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.LogopCircumstanceTotalStudentCount, thisYear.Id);
                 if (prop != null) rik76Info5.QuantityOfCityOu += prop.GetDataAsInt();
                 prop = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.LogopCircumstanceTotalOtherStudentCount, thisYear.Id);
                 if (prop != null) rik76Info6.QuantityOfCityOu += prop.GetDataAsInt();
             }
             result.Add(rik76Info1);
             result.Add(rik76Info2);
             result.Add(rik76Info3);
             result.Add(rik76Info4);
             result.Add(rik76Info5);
             result.Add(rik76Info6);
            return result;
        }

        /// <summary>
        /// Section 9 as a single row. The city column counts institutions whose control forms
        /// include StudentsMeeting, and the village column counts those with HasPopSovet, so the
        /// two columns hold two different indicators. Each passport's ControlForms must be
        /// non-null.
        /// </summary>
        private Rik76Info GetRazdel9()
        {
            var result = new Rik76Info();
            foreach (var ou in ouList)
            {
                var controlForms = ou.Passport.ControlForms;
                if (controlForms.ContainsKey(SelfGovernmentType.StudentsMeeting))
                {
                    result.QuantityOfCityOu += 1;
                }
                if (ou.Passport.HasPopSovet)
                {
                    result.QuantityOfvillageOu += 1;
                }
            }
            return result;
        }

        /// <summary>
        /// Section 10. An institution counts in row 01 when its paying-pupil property is positive,
        /// and that value is added to row 02; a missing property counts as 0. Both rows use only
        /// the city column.
        /// </summary>
        private List<Rik76Info> GetRazdel10()
        {
            var result = new List<Rik76Info>();
            var isRow1 = new Rik76Info();
            var isRow2 = new Rik76Info();
            isRow1.TypeOfOu =
                "Число общеобразовательных учреждений, предоставляющих платные дополнительные образовательные услуги (ед)";
            isRow1.NumberOfRow = "01";
            isRow2.TypeOfOu =
                "Численность обучающихся данных школ, пользующихся платными дополнительными образовательными услугами (чел)";
            isRow2.NumberOfRow = "02";
            var t10TypeEvaluator = new Rik76T1Evaluator("", "", IsRow1Ou);
            foreach (var ou in t10TypeEvaluator.Filter(ouList))
            {
                var quantityOfPupils = 0;
                var prop = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.QuantityOfStudentsWhoPaySchool, thisYear.Id);
                if (prop != null)
                {
                    quantityOfPupils = prop.GetDataAsInt();
                }
                if (quantityOfPupils > 0)
                {
                    isRow1.QuantityOfCityOu += 1;
                    isRow2.QuantityOfCityOu += quantityOfPupils;                    
                }
            }
            result.Add(isRow1);
            result.Add(isRow2);
            return result;
        }

        /// <summary>
        /// Section 11. For each club row, adds the Opt property to the all-clubs columns and the
        /// property one enum value above Opt to the paid-clubs columns, each split by settlement
        /// type. Missing properties add nothing.
        /// </summary>
        private List<Rik76Info11> GetRazdel11()
        {
            var result = new List<Rik76Info11>();
            foreach (var tEval in t11Evaluators)
            {
                var info = new Rik76Info11();
                info.NameOfRow = tEval.Text;
                info.NumberOfRow = tEval.NumberOfRow;
                foreach (var o in tEval.Filter(ouList))
                {
                    try
                    {
                        var prop =
                            OuPropertyDao.GetForOuPropertyType(o.Id, tEval.Opt, thisYear.Id);
                        if (prop != null)
                        {
                            if (o.Passport.SettlementType.IsCity())
                            {
                                info.QuantOfAllCityclubs += prop.GetDataAsInt();
                            }
                            else
                            {
                                info.QuantOffAllVillageclubs += prop.GetDataAsInt();
                            }
                        }
                        // The second type is found by enum arithmetic: Opt is cast to long,
                        // incremented and cast back. Whatever OuPropertyType has the next numeric
                        // value is what lands in the paid columns.
                        prop = OuPropertyDao.GetForOuPropertyType(o.Id, (OuPropertyType)((long)tEval.Opt + 1), thisYear.Id);
                        if (prop != null)
                        {
                            if (o.Passport.SettlementType.IsCity())
                            {
                                info.QuantOffPayCityclubs += prop.GetDataAsInt();
                            }
                            else
                            {
                                info.QuantOffPayVillageClubs += prop.GetDataAsInt();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                result.Add(info);
            }
            return result;
        }

        //--------Табл. 1.3 ------------------------------------
        private int GetClassesCountBySmena(SmenaType smenaType, DtoStudyPlan sp)
        {
            return Convert.ToInt32(session.CreateQuery(@"select count(sc.Id) 
					from SchoolClass sc 
					where sc.StudyPlan.Id = :planId and
                    sc.CorrectionType is null and
                    sc.EducationFormType = 0 and                          
					sc.Smena = :smenaType")
                .SetParameter("planId", sp.Id)
                .SetParameter("smenaType", smenaType)
                .UniqueResult());
        }
        /// <summary>
        /// Counts enrolments active on date in the plan's form-0 classes, correction classes
        /// included. GetTable1 subtracts correction pupils itself where it needs them left out.
        /// </summary>
        public virtual int GetCountOfStudentsInClassesWithoutEveningEduForm(DateTime date, DtoStudyPlan sp)
        {
            return Convert.ToInt32(session.CreateQuery(@"select count(sc.Id) 
					from StudentInClass sc
					where sc.SchoolClass.StudyPlan.Id = :planId and
                    sc.SchoolClass.EducationFormType = 0 and         
					:date between sc.Period.BeginDate and sc.Period.EndDate")
                .SetParameter("planId", sp.Id)
                .SetParameter("date", date)
                .UniqueResult());
        }
        /// <summary>
        /// The three-way join yields one row per matching lesson group, so count(distinct sic.Id)
        /// keeps each enrolment once: a pupil whose class has three advanced lessons adds 1, not 3.
        /// </summary>
        public virtual int GetCountOfStudentsFor23Line(DateTime date, DtoStudyPlan sp)
        {
            // Counts distinct enrolments in day-form non-correction classes where any group lesson
            // has an advanced learning type. Only enrolments active on date count.
            return Convert.ToInt32(session.CreateQuery(@"select count(distinct sic.Id) 
					from StudentInClass sic,Lesson l,LessonsInGroup lig
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = 0 and         
                    sic.SchoolClass.CorrectionType is null and         					                   
                    :date between sic.Period.BeginDate and sic.Period.EndDate and
                    lig.Lesson = l and 
                    lig.Group.SchoolClass = sic.SchoolClass and
                    l.AdvLearningType is not null")
                .SetParameter("planId", sp.Id)
                .SetParameter("date", date)
                .UniqueResult());
        }
        /// <summary>
        /// Counts the enrolments in one class that are active on date, with no education form or
        /// correction filter; callers apply those checks themselves.
        /// </summary>
        private int GetStudCount(SchoolClass sc, DateTime date)
        {
            return Convert.ToInt32(session.CreateQuery(@"select count(*) from StudentInClass sic 
                               where sic.SchoolClass=:sc and :now between sic.Period.BeginDate
                               and sic.Period.EndDate").SetParameter("sc", sc).SetParameter("now", date).UniqueResult());
        }
        /// <summary>
        /// Looks up the StudyYear numbered one below. UniqueResult gives null when there is none
        /// and throws when several match.
        /// </summary>
        private StudyYear FindPreviousYear(StudyYear year)
        {
            return session.CreateQuery("from StudyYear y where y.YearNumber = :prev").SetParameter("prev", year.YearNumber - 1).UniqueResult<StudyYear>();
        }
        /// <summary>
        /// Counts distinct workers of the institution with a rate active on the date, where the
        /// rate is for one of the listed Job.Id values or the worker has at least one subject. The
        /// date is moved three seconds later before the comparison.
        /// </summary>
        public int GetCountTeacherInOu(Ou ou, DateTime currentDate)
        {
            return Convert.ToInt32(session.CreateQuery(@"select count(distinct s.Worker.Id) from Stavka s
				where :date between s.Period.BeginDate and s.Period.EndDate 
                and (s.Job.Id in (19, 20, 101119139 , 101119140)				
                     or exists elements(s.Worker.Subjects))
                and s.Worker.Ou.Id = :ouId")
                .SetParameter("date", currentDate.AddSeconds(3))
                .SetParameter("ouId", ou.Id)
                .UniqueResult());
        }

        /// <summary>
        /// Pupils active on the date in the plan's form-0 classes whose Orphan reference is set; a
        /// null plan gives 0.
        /// </summary>
        private int GetCountOfStudentsSirotWithoutEveningEduForm(DtoStudyPlan sp, DateTime ondate)
        {
            if (sp == null) return 0;
            return Convert.ToInt32(session.CreateQuery(@"select count(sic.Id) 
					from StudentInClass as sic 
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = 0 and         
		   			:date between sic.Period.BeginDate and sic.Period.EndDate and
                    sic.Student.Orphan is not null")
                .SetParameter("planId", sp.Id)
                .SetParameter("date", ondate)
                .UniqueResult());
        }

        /// <summary>
        /// Loads, rather than counts, the plan's OFO classes without a CorrectionType in the given
        /// shift; rows 37 and 38 then count pupils class by class.
        /// </summary>
        private IList<SchoolClass> GetClassesBySmena(DtoStudyPlan sp, SmenaType smenaType)
        {
            return session.CreateQuery(@"from SchoolClass sc 
					where sc.StudyPlan.Id = :planId and
                    sc.CorrectionType is null and
                    sc.EducationFormType =:eduForm and                          
					sc.Smena = :smenaType")
                .SetParameter("planId", sp.Id)
                .SetParameter("smenaType", smenaType)
                .SetParameter("eduForm", EducationFormType.OFO)
                .List<SchoolClass>();
        }
        /// <summary>
        /// Pupils active on the date in the plan's form-0 classes whose StudyType matches; rows 39
        /// and 42 pass Individual and FamilyStudy. A null plan gives 0.
        /// </summary>
        private int GetCountOfStudentsByStudyType(DtoStudyPlan sp, DateTime date, StudyType studyType)
        {
            if (sp == null) return 0;
            return Convert.ToInt32(session.CreateQuery(@"select count(sic.Id) from StudentInClass sic
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = 0 and
					:date between sic.Period.BeginDate and sic.Period.EndDate and
                    sic.StudyType  = :studyType")
                .SetParameter("planId", sp.Id)
                .SetParameter("studyType", studyType)
                .SetParameter("date", date)
                .UniqueResult());
        }

        /// <summary>
        /// Individually taught pupils with an Invalid deviation whose health deviation text equals
        /// HomeLearningInvalid; a null plan gives 0.
        /// </summary>
        private int GetCountOfStudentsIndividualStudyInvalid(DtoStudyPlan sp, DateTime date)
        {
            if (sp == null) return 0;
            return Convert.ToInt32(session.CreateQuery(@"select count(sic.Id) 
					from StudentInClass as sic                    
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = 0 and         
					:date between sic.Period.BeginDate and sic.Period.EndDate and                    
                    sic.StudyType  = :individual and
                    sic.Student.Deviation.Invalid is not null and
                    sic.Student.Deviation.Health.Text = :devType")
                .SetParameter("planId", sp.Id)
                .SetParameter("individual", StudyType.Individual)
                .SetParameter("date", date)
                .SetParameter("devType", HealthDeviationType.HomeLearningInvalid)
                .UniqueResult());
        }
        /// <summary>
        /// Distinct enrolments, active on the date, of pupils with an Invalid deviation in OFO
        /// classes without a CorrectionType; a null plan gives 0.
        /// </summary>
        private int GetCountOfStudentsInvalidWithoutCorrection(DtoStudyPlan sp, DateTime date)
        {
            if (sp == null) return 0;
            return Convert.ToInt32(session.CreateQuery(@"select count(distinct sic.Id)
					from  StudentInClass as sic
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = :normal and
					:date between sic.Period.BeginDate and sic.Period.EndDate and
                    sic.SchoolClass.CorrectionType is null and
                    sic.Student.Deviation.Invalid is not null")
                .SetParameter("planId", sp.Id)
                .SetParameter("normal", EducationFormType.OFO)
                .SetParameter("date", date)
                .UniqueResult());
        }
        /// <summary>
        /// Loads the institution's distinct rates that are active on date for the jobs in jobList,
        /// and passes them to IncreaseStaff. jobList is formatted into the HQL text, so it must be
        /// a comma-separated list of integers such as doctJob or nurseJob.
        /// </summary>
        private int IncreaseWorkers(Ou ou, string jobList, ref int inStaff, ref int total, DateTime date)
        {
            var hql = string.Format(@"select distinct s from
Worker w, Stavka s where w.Ou.Id = :ouId and s.Worker = w and s.Job.Id in ({0}) and
:d between s.Period.BeginDate and s.Period.EndDate", jobList);
            var query = session.CreateQuery(hql)
                .SetParameter("ouId", ou.Id)
                .SetParameter("d", date);

            return IncreaseStaff(query.List<Stavka>(), ref inStaff, ref total);
        }

        /// <summary>
        /// Sorts workers into two lists: a worker with any NonShtat rate ends in inStaffList, and
        /// one whose rates are all Shtat ends in notInStaffList. Each worker sits in one list
        /// whatever the rate order. inStaff grows by the first list, total by both, and the new
        /// total is returned. Example: A with Shtat and NonShtat rates and B with one Shtat rate
        /// give inStaffList {A} and notInStaffList {B}, so from zero inStaff becomes 1 and 2 is
        /// returned.
        /// </summary>
        private static int IncreaseStaff(IList<Stavka> stavka, ref int inStaff, ref int total)
        {
            var inStaffList = new List<Worker>();
            var notInStaffList = new List<Worker>();

            foreach (var ud in stavka)
            {
                if(ud.JobType == JobType.Shtat && notInStaffList.Contains(ud.Worker) == false && inStaffList.Contains(ud.Worker) == false)
                   notInStaffList.Add(ud.Worker);
                if (ud.JobType == JobType.NonShtat)
                {
                    if (notInStaffList.Contains(ud.Worker))
                        notInStaffList.Remove(ud.Worker);
                    if (inStaffList.Contains(ud.Worker) == false)
                        inStaffList.Add(ud.Worker);
                }
            }
            inStaff = inStaff + inStaffList.Count;
            total = total + notInStaffList.Count + inStaffList.Count;
            return total;
        }
        


        /// <summary>
        /// Entry point: builds the report for these institutions and this year, then stamps its
        /// ReportType.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
        {
            Rik76SerializableData data = Calculate(ouList, year);
            data.ReportType = ReportType.Rick76;
            return data;
        }  
                                              
        /// <summary>
        /// Finds the MuoPassport of an application server; a missing one yields null, which the
        /// property lookups treat as zero.
        /// </summary>
        public virtual MuoPassport GetMuoPassport(ApplicationServer aps)
        {
            IQuery query = session.CreateQuery(@"from MuoPassport mp where mp.ApplicationServer=?").SetParameter(0, aps);
            return query.UniqueResult() as MuoPassport;
        }
        /// <summary>
        /// Returns 0 for a null passport, or when the property type does not appear exactly once.
        /// Otherwise it parses the property's Data as an int, so non-numeric data throws
        /// FormatException. The query runs twice: once to count the rows and once to fetch the
        /// single row.
        /// </summary>
        private int GetPropertyValueByPropTypeAndMuoPassp(MuoPropertyType mpt, MuoPassport mpas)
        {
            if (mpas != null)
            {
                IQuery query = session.CreateQuery(@"select mp from MuoProperty mp where mp.MuoPropertyType = :mpt and mp.MuoPassport = :mpas").
                    SetParameter("mpt", mpt).
                    SetParameter("mpas", mpas);
                if (query.List().Count != 1)
                    return 0;
                MuoProperty mpr = (MuoProperty) query.UniqueResult();
                return int.Parse(mpr.Data);
            }
            return 0;
        }

        /// <summary>
        /// AddQClasses, AddQStudents and AddQSecondStudents route a value into the city or village
        /// column pair of a Rik76Info5 by settlement type, as AddQuant does for Rik76Info.
        /// </summary>
        private static void AddQClasses(Rik76Info5 info, Ou ou, int val)
        {
            if (ou.Passport.SettlementType.IsCity())
            {
                info.QuntityClassesCityOu += val;
            }
            else
            {
                info.QuntityClassesVillageOu += val;
            }
        }
        private static void AddQStudents(Rik76Info5 info, Ou ou, int val)
        {
            if (ou.Passport.SettlementType.IsCity())
            {
                info.QuntityStudentsCityOu += val;
            }
            else
            {
                info.QuntityStudentsVillageOu += val;
            }
        }
        public void AddQSecondStudents(Rik76Info5 info, Ou ou, int val)
        {
            if (ou.Passport.SettlementType.IsCity())
            {
                info.QuantitySecondStudentsCityOu += val;
            }
            else
            {
                info.QuntitySecondStudentsVillageOu += val;
            }
        }

        /// <summary>
        /// Merges per-area reports into one. Reports whose Table1 is null, which Calculate leaves
        /// for an empty institution list, are dropped; if all are dropped, reports[0] is returned
        /// unchanged. Single-row values are folded with + from a fresh item carrying the first
        /// report's labels. Each list starts as a new list of the first report's items, and the
        /// other reports are added to it position by position.
        /// </summary>
        public override DtoReport Sum(IList<DtoReport> reports)
        {
            KAssert.IsNotNull(reports);
            KAssert.IsTrue(reports.Count>0);
            // Only the first element's type is checked; Cast throws InvalidCastException if any
            // other report has a different type.
            KAssert.IsTrue(reports[0] is Rik76SerializableData);
           
            // A report of an area without eligible schools has no tables and adds nothing.
            var reps = reports.Cast<Rik76SerializableData>().Where(d => d.Table1 != null).ToList();
            if (reps.Count == 0) return reports[0];
            var firstReport = reps.First();           
            // Each helper takes a selector for one single-row value and folds every kept report
            // into a new item that carries the first report's row number and labels.
            Func<Func<Rik76SerializableData, Rik76Info>, Rik76Info> sumFuncRik76Info = f =>
            reps.Aggregate(new Rik76Info { NumberOfRow = f(firstReport).NumberOfRow, TypeOfOu = f(firstReport).TypeOfOu },
                                    (r, d) => r + f(d));
            Func<Func<Rik76SerializableData, Rik76Info6>, Rik76Info6> sumFuncRik76Info6 = f =>
                reps.Aggregate(new Rik76Info6 { NumberOfRow = f(firstReport).NumberOfRow, BirthYear = f(firstReport).BirthYear, QuantYears = f(firstReport).QuantYears },
                                        (r, d) => r + f(d));
            Func<Func<Rik76SerializableData, Rik76Info5>, Rik76Info5> sumFuncRik76Info5 = f =>
                reps.Aggregate(new Rik76Info5 { NumberOfRow = f(firstReport).NumberOfRow, NameOfRow = f(firstReport).NameOfRow},
                                        (r, d) => r + f(d));
           

            var report = new Rik76SerializableData {ReportType = ReportType.Rick76};
            report.LastYear = firstReport.LastYear;
            report.ThisYear = firstReport.ThisYear;
            report.Razdel6Itogo = sumFuncRik76Info6(delegate(Rik76SerializableData d)
                                                        {
                                                            return d.Razdel6Itogo;
                                                        });
            report.Razdel6Post = sumFuncRik76Info6(delegate(Rik76SerializableData d) { return d.Razdel6Post; });
            report.Razdel9 = sumFuncRik76Info(delegate(Rik76SerializableData d) { return d.Razdel9; });
            report.Table5Str22 = sumFuncRik76Info5(delegate(Rik76SerializableData d) { return d.Table5Str22; });
            report.Table5Str23 = sumFuncRik76Info5(delegate(Rik76SerializableData d) { return d.Table5Str23; });

            // These are new List instances, so assigning elements below leaves firstReport's own
            // lists as they were.
            report.QuantityClasses = new List<Rik76Info>(firstReport.QuantityClasses);            
            report.RazdelIII = new List<Rik76Info>(firstReport.RazdelIII);
            report.RazdelV = new List<Rik76Info>(firstReport.RazdelV);
            report.Razdel6 = new List<Rik76Info6>(firstReport.Razdel6);
            report.Razdel8 = new List<Rik76Info>(firstReport.Razdel8);
            report.Razdel10 = new List<Rik76Info>(firstReport.Razdel10);
            report.Razdel11 = new List<Rik76Info11>(firstReport.Razdel11);
            report.Table1 = new List<Rik76Info>(firstReport.Table1);
            report.Table1_4 = new List<Rik76Info>(firstReport.Table1_4);
            report.Table5 = new List<Rik76Info5>(firstReport.Table5);
            // Element i of each list is combined with element i of the same list in every further
            // report. This relies on every report listing its rows in the same fixed order, which
            // Calculate produces from the evaluator arrays.
            foreach (var dat in reps.Skip(1))
            {
                for (var i = 0; i < dat.RazdelIII.Count; ++i)
                    report.RazdelIII[i] += dat.RazdelIII[i];

                for (var i = 0; i < dat.RazdelV.Count; ++i)
                    report.RazdelV[i] += dat.RazdelV[i];

                for (var i = 0; i < dat.Razdel6.Count; ++i)
                    report.Razdel6[i] += dat.Razdel6[i];

                for (var i = 0; i < dat.Razdel8.Count; ++i)
                    report.Razdel8[i] += dat.Razdel8[i];

                for (var i = 0; i < dat.Razdel10.Count; ++i)
                    report.Razdel10[i] += dat.Razdel10[i];

                for (var i = 0; i < dat.Razdel11.Count; ++i)
                    report.Razdel11[i] += dat.Razdel11[i];

                for (var i = 0; i < dat.Table1.Count; ++i)
                    report.Table1[i] += dat.Table1[i];

                for (var i = 0; i < dat.Table1_4.Count; ++i)
                    report.Table1_4[i] += dat.Table1_4[i];

                for (var i = 0; i < dat.Table5.Count; ++i)
                    report.Table5[i] += dat.Table5[i];

                for (var i = 0; i < dat.QuantityClasses.Count; ++i)
                    report.QuantityClasses[i] += dat.QuantityClasses[i];

            }

            return report;
        }
    }
}
