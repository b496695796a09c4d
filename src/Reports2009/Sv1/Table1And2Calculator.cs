/*
 * Fills two report tables for a list of educational institutions: table 1 with 17 numbered lines
 * plus a total line, and table 2 with three student counts by shift. SchoolClasses, the DAOs and
 * Session must be set before Calculate runs. For each institution, StartNewLine builds a temporary
 * line holding the institution, its evening students and teachers, and its consultancy values.
 * Calculate then picks the table 1 lines it belongs to and passes the temporary line to
 * AddCurrentToLine for each, while IsLine16AndAddToTable2 adds class sizes to table 2. currentOu,
 * lineForCurrentOu and LineWasAdded are shared between these calls, so each call must follow
 * StartNewLine for the same institution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.Sv1.Table3;
using Contracts.DTO.Reports2009.Sv1;
using DB.Dao.Interfaces;
using NHibernate;
using DB.Objects;

namespace DB.Reports2009.Sv1
{
    public class Table1And2Calculator
    {
        /// <summary>
        /// Date at which class membership, teachers and day classes are checked.
        /// </summary>
        private readonly DateTime reportDate;

        /// <summary>
        /// Line for the institution being processed, rebuilt by StartNewLine and handed to table
        /// lines by AddCurrentToLine.
        /// </summary>
        private DtoSv1Table1Line lineForCurrentOu;

        

        private static readonly string[] table1Part1Names =
            new[]
                {
                    "Вечерние(сменные общеобразовательные учреждения - всего (сумма строк 02-05 = сумме строк 06-09)",
                    "    в том числе: \nс очной формой обучения",
                    "    с очной и заочной формами обучения",
                    "    с заочной формой обучения",
                    "    с формой обучения экстернат",
                    "    (из стр. 01) в том числе:\nвечерние(сменные) общеобразовательные школы",
                    "    вечерние(сменные) общеобразовательные школы при ИУ",
                    "    центры образования",
                    "    открытые (сменные) общеобразовательные школы",
                    "Учреждения, при которых организованы классы (группы) для лиц с отклонениями в развитии (из стр.01), сумма строк 11,12",
                    "    в том числе (из стр. 10):\nдля неслышащих и слабослышащих",
                    "    для незрячих и слабовидящих",
                    "учреждения для лиц с ограниченными возможностями здоровья",
                    "Итого (сумма строк 01,13)",
                    "    из них находятся в сельской местности",
                    "Дневные общеобразовательные учреждения, при которых созданы классы очно-заочного обучения, учебно-консультационные пункты",
                    "    из них находятся в сельской местности",
                    "ВСЕГО (сумма строк 14,16)"
                };

        private static readonly string[] table2Names =
              new[]
                  {
                      "Численность обучающихся, занимающихся только\nднем",
                      "вечером",
                      "в две смены"
                  };

        /// <summary>
        /// Table 1 lines are numbered from 1, so throughout this class Table1Lines[k] is line k+1.
        /// </summary>
        public Table1And2Calculator(DateTime date, long studyYearId)
        {
            this.studyYearId = studyYearId;
            reportDate = date;

            Table1Lines = new List<DtoSv1Table1Line>();

            for (int t = 0; t < 17; t++)
            {
                Table1Lines.Add(new DtoSv1Table1Line(t + 1, table1Part1Names[t]));
            }

            Table1Lines[15].Caption = "Кроме того";

            Table2Lines = new List<DtoSv1Table2Line>();

            {
                // Table 2 lines are numbered 1 to 3.
                int t = 1;
                foreach (var name in table2Names)
                {
                    Table2Lines.Add(new DtoSv1Table2Line(t, name));
                    t++;
                }
            }
        }


        /// <summary>
        /// Setter-only dependencies. SchoolClasses needs an entry for every institution passed to
        /// Calculate, or its indexer throws KeyNotFoundException.
        /// </summary>
        public IDictionary<Ou, IList<SchoolClass>> SchoolClasses { private get; set; }
        public IStudentInClassDao StudentInClassDao { private get; set; }
        public IWorkerDao WorkerDao { private get; set; }
        public IOuPropertyDao OuPropertyDao { private get; set; }
        public ISession Session { private get; set; }

        public List<DtoSv1Table1Line> Table1Lines { get; private set; }

        public List<DtoSv1Table2Line> Table2Lines { get; private set; }

        /// <summary>
        /// Study year used when reading institution properties in StartNewLine.
        /// </summary>
        private readonly long studyYearId;

        /// <summary>
        /// Lines accumulate across calls: a second Calculate adds onto the same lines and appends
        /// another total line.
        /// </summary>
        public void Calculate(IList<Ou> ouList)
        {
            foreach (var ou in ouList)
                {
                    // Must come first, because every later step reads the line and the flag it
                    // resets.
                    StartNewLine(ou);

                    if (ou.IsCorrectionSchool)
                    {
                        AddCurrentToLine(Table1Lines[12]);
                    }

                    if (!ou.IsCorrectionSchool && ou.IsEveningSchool)
                    {
                        AddCurrentToLine(Table1Lines[0]);
                        FillTable1Lines0105And1012(ou);
                        AdjustTable1Lines69();
                    }

                    // Runs for every institution; the result is true when the institution has
                    // consultancy or any evening class.
                    bool line16 = IsLine16AndAddToTable2(ou);

                    //  в конце (перед добавлением в итог)
                    if (LineWasAdded)
                    {
                        AddCurrentToLine(Table1Lines[13]);
                        if (!ou.Passport.IsCity)
                        {
                            AddCurrentToLine(Table1Lines[14]);
                        }
                    }
                    else if (line16)
                    {
                        AddCurrentToLine(Table1Lines[15]);
                        if (!ou.Passport.IsCity)
                        {
                            AddCurrentToLine(Table1Lines[16]);
                        }
                    }
                }

            // The total line is appended as the 18th element, after all institutions.
            Table1Lines.Add(CreateTotalLine());
        }

        private void FillTable1Lines0105And1012(Ou ou)
        {
            var activity = DetermineTeachingFormAndDeviationClasses(ou);

            if (activity.TeachesInternally & !activity.TeachesByCorrespondence)
            {
                AddCurrentToLine(Table1Lines[1]);
            }

            if (activity.TeachesInternally && activity.TeachesByCorrespondence)
            {
                AddCurrentToLine(Table1Lines[2]);
            }

            if (activity.TeachesByCorrespondence && !activity.TeachesInternally)
            {
                AddCurrentToLine(Table1Lines[3]);
            }

            if (activity.TeachesBlind || activity.TeachesDeaf)
            {
                AddCurrentToLine(Table1Lines[9]);
            }

            if (activity.TeachesDeaf)
            {
                AddCurrentToLine(Table1Lines[10]);
            }

            if (activity.TeachesBlind)
            {
                AddCurrentToLine(Table1Lines[11]);
            }
        }

        /// <summary>
        /// Reads CurrentConsultancy from the current line, so StartNewLine must already have run
        /// for ou.
        /// </summary>
        private bool IsLine16AndAddToTable2(Ou ou)
        {
            bool line16 = ou.IsEveningSchool;
            bool consultancy = CurrentConsultancy > 0;
            int oneShiftCount = 0;
            int twoShiftCount = 0;
            int weekendShiftCount = 0;
            bool wasEveningClass = false;
            // A class's student count at reportDate goes into table 2 only for an evening school
            // or an evening class.
            foreach (var schoolClass in SchoolClasses[ou])
            {
                var countStudentsInClass = StudentInClassDao.GetCountStudentsInClass(schoolClass.Id, reportDate);
                if (schoolClass.IsEveningClass())
                {
                    wasEveningClass = true;
                    consultancy = true;
                }

                if (line16 || schoolClass.IsEveningClass())
                {
                    // FireAndRescue classes count with the first shift; classes with other shift
                    // values are not counted in table 2.
                    if (schoolClass.Smena == SmenaType.One ||
                        schoolClass.Smena == SmenaType.FireAndRescue)
                    {
                        oneShiftCount += countStudentsInClass;
                    }

                    if (schoolClass.Smena == SmenaType.Two)
                    {
                        twoShiftCount += countStudentsInClass;
                    }

                    if (schoolClass.Smena == SmenaType.Weekend)
                    {
                        weekendShiftCount += countStudentsInClass;
                    }
                }
            }

            if (!consultancy && !wasEveningClass && !line16 && CurrentConsultancy > 0)
            {
                consultancy = true;
            }

            if (consultancy || line16)
            {
                Table2Lines[0].Students += oneShiftCount;
                Table2Lines[1].Students += twoShiftCount;
                Table2Lines[2].Students += weekendShiftCount;
            }
            return consultancy;
        }

        /// <summary>
        /// Calculates flags field for given Ou.
        /// </summary>
        /// <param name="ou">Учереждение, для которого будет вычисляться форма обучения.</param>
        private SchoolData DetermineTeachingFormAndDeviationClasses(Ou ou)
        {
            // Flags are ORed over all classes, and Both counts for full-time and correspondence;
            // the loop stops early once all four flags are set, since none can turn false again.
            var Branch = new SchoolData();
            foreach (var schoolClass in SchoolClasses[ou])
                {
                    Branch.TeachesInternally =
                                    Branch.TeachesInternally ||
                                    schoolClass.EducationFormType == EducationFormType.Internally ||
                                    schoolClass.EducationFormType == EducationFormType.Both;

                    Branch.TeachesByCorrespondence =
                                    Branch.TeachesByCorrespondence ||
                                    schoolClass.EducationFormType == EducationFormType.ByCorrespondence ||
                                    schoolClass.EducationFormType == EducationFormType.Both;

                    Branch.TeachesDeaf = Branch.TeachesDeaf ||
                                            (schoolClass.CorrectionType == CorrectionClassType.Deaf && schoolClass.CorrectionType != null);

                    Branch.TeachesBlind = Branch.TeachesBlind ||
                                            (schoolClass.CorrectionType == CorrectionClassType.Blind && schoolClass.CorrectionType != null);

                    if (Branch.TeachesByCorrespondence &&
                        Branch.TeachesInternally &&
                        Branch.TeachesDeaf &&
                        Branch.TeachesBlind)
                        break;
                }

            return Branch;
        }


        /// <summary>
        /// Вычисляется по всем классам
        /// </summary>
        public int CurrentConsultancy
        {
            // Throws NullReferenceException before the first StartNewLine, since the line is
            // created there.
            get { return lineForCurrentOu.Consultancy; }
        }

        /// <summary>
        /// Заполнение строки по информации об учреждении 
        /// </summary>
        ///<param name="ou"> Учереждения</param>
        public void StartNewLine(Ou ou)
        {
            // AdjustTable1Lines69 reads this institution.
            currentOu = ou;
            LineWasAdded = false;

            lineForCurrentOu = new DtoSv1Table1Line(-1, "XX");
            // Set to 1 for the single institution this line stands for.
            lineForCurrentOu.OuNumber = 1;
            lineForCurrentOu.Students = 0;
            lineForCurrentOu.Teachers = 0;
            lineForCurrentOu.Consultancy = 0;
            lineForCurrentOu.StudentsConsulted = 0;

            // добавляем очников
            lineForCurrentOu.Students += CalcCountOfEveningStudents(ou);
            // добавляем учителей, работающих в этих классах (за исключением тех, кто работает днем)
            lineForCurrentOu.Teachers += CalcCountOfEveningTeachers(ou);

            // Both properties are read for ou and the study year; a missing property leaves its
            // value at zero.
            var prop = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.WorkerPercentageWithConsultants, studyYearId);
            //null - значит, работники не работают с консультантами
            if (prop != null)
            {
                lineForCurrentOu.Consultancy += prop.GetDataAsInt();
            }

            //студенты консультируемые
            prop = OuPropertyDao.GetForOuPropertyType(ou.Id, OuPropertyType.WorkerPercentageConsulted, studyYearId);
            //null - значит, работники не работают с консультантами
            if (prop != null)
            {
                lineForCurrentOu.StudentsConsulted += prop.GetDataAsInt();
            }
        }
        /// <summary>
        /// Корректирует строки 6-9
        /// </summary>

        public void AdjustTable1Lines69()
        {
            if (currentOu.Passport.OuSubclass == OuSubclass.VeshernajaZaochnaja)
            {
                AddCurrentToLine(Table1Lines[5]);
            }

            if (currentOu.Passport.OuSubclass == OuSubclass.VeshernajaOchnajaZaochnaja)
            {
                AddCurrentToLine(Table1Lines[6]);
            }

            if (currentOu.Passport.OuSubclass == OuSubclass.OtkrytajaSmennajaOchnajaZaochnaja)
            {
                AddCurrentToLine(Table1Lines[7]);
            }

            if (currentOu.Passport.OuSubclass == OuSubclass.OtkrytajaSmennajaOchnaja)
            {
                AddCurrentToLine(Table1Lines[8]);
            }
        }

        private int CalcCountOfEveningStudents(Ou ou)
        {
            // Only evening classes are counted; when there are none, no query is sent and 0 is
            // returned.
            var eveningSchoolClassIds = SchoolClasses[ou].Where(t => t.IsEveningClass()).Select(t => t.Id).ToArray();
            if (eveningSchoolClassIds.Length == 0)
                return 0;

            // Counts distinct StudentInClass records whose period contains reportDate, both ends
            // included since BETWEEN is inclusive; the count is converted to int.
            return Convert.ToInt32(Session.CreateQuery(@"select count(distinct sic.Id) from StudentInClass sic where
                                :date between sic.Period.BeginDate and sic.Period.EndDate and                                
                                sic.SchoolClass.Id in (:ids)")
                .SetParameterList("ids", eveningSchoolClassIds)
                .SetParameter("date", reportDate)
                .UniqueResult()
                );
        }
        private int CalcCountOfEveningTeachers(Ou ou)
        {
            var evClasses = SchoolClasses[ou].Where(t => t.IsEveningClass());
            var workersIds = new List<long>();

            foreach (var evClass in evClasses)
            {
                var tchs = WorkerDao.GetTeacherIds(evClass.Id, reportDate, ou.Id);
                foreach (var t in tchs)
                {
                    // A teacher is counted once across all evening classes, and only when no day
                    // class is found for them at reportDate.
                    if (!workersIds.Contains(t) && !WorkerDao.HasAnyDayClasses(t, reportDate))
                        workersIds.Add(t);
                }
            }

            return workersIds.Count;
        }

        /// <summary>
        /// True once the current institution was added to any table 1 line; StartNewLine resets it.
        /// </summary>
        public bool LineWasAdded { get; private set; }

        public void AddCurrentToLine(DtoSv1Table1Line line)
        {
            // The same current line object is handed to every target line chosen for this
            // institution.
            LineWasAdded = true;
            line.AddLine(lineForCurrentOu);
        }


        /// <summary>
        /// Institution set by StartNewLine.
        /// </summary>
        private Ou currentOu;
        /// <summary>
        /// Создаем строку с суммарными значениями
        /// </summary>
        /// <returns>"Строка с итоговыми суммами"</returns>
        public DtoSv1Table1TotalLine CreateTotalLine()
        {
            var result = new DtoSv1Table1TotalLine(18, table1Part1Names[17]);

            result.AddLine(Table1Lines[13]);
            result.AddLine(Table1Lines[15]);
            return result;
        }
    }

}
